/*
 * View model for room 1; number is set after the base constructor runs.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;

namespace AppPhone1
{
    public class ViewModelRoom1 : BaseViewModelRoom
    {
        public ViewModelRoom1() : base()
        {
            this.number = 1;
        }
    }
}
