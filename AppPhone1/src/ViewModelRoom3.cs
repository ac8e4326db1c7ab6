/*
 * View model for room 3; the base constructor runs implicitly before number is set.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;

namespace AppPhone1
{
    public class ViewModelRoom3 : BaseViewModelRoom
    {
        public ViewModelRoom3()
        {
            this.number = 3;
        }
    }
}
