/*
 * View model for room 2; the base constructor runs implicitly before number is set.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;

namespace AppPhone1
{
    public class ViewModelRoom2 : BaseViewModelRoom
    {
        public ViewModelRoom2()
        {
            this.number = 2;
        }
    }
}
