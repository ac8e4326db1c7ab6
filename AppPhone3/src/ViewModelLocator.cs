/*
 * Supplies view models for binding by name; each read of MainViewModel builds a new instance.
 */
using System;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace AppPhone3
{
    public class ViewModelLocator
    {

        public ViewModelLocator()
        {
        }

        /// <summary>
        /// MainViewModel
        /// </summary>
        public BaseViewModel MainViewModel
        {
            get
            {
                return GetViewModel("MainViewModel");
            }
        }


        /// <summary>
        /// Create and initialize ViewModel
        /// </summary>
        /// <param name="type">Type ViewModel</param>
        private BaseViewModel GetViewModel(string type)
        {
            // A name other than "MainViewModel" leaves vm null, and each new MainViewModel opens
            // its channel again.
            BaseViewModel vm = null;

            if (type == "MainViewModel")
                vm = new MainViewModel();

            return vm;
        }

    }
}
