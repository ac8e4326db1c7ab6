/*
 * Exposes one property per room that returns that room's view model.
 */
using GalaSoft.MvvmLight;

namespace AppPhone1
{
    public class ViewModelLocator
    {
        public ViewModelLocator()
        {

        }

        /// <summary>
        /// Each read builds a new view model, so two bindings to the same property get separate
        /// instances with separate services.
        /// </summary>
        public BaseViewModel ViewModelRoom1
        {
            get
            {
                return GetViewModel("ViewModelRoom1");
            }
        }

        public BaseViewModel ViewModelRoom2
        {
            get
            {
                return GetViewModel("ViewModelRoom2");
            }
        }

        public BaseViewModel ViewModelRoom3
        {
            get
            {
                return GetViewModel("ViewModelRoom3");
            }
        }
        /// <summary>
        /// Maps a name to its room view model; an unrecognized name returns null.
        /// </summary>
        private BaseViewModel GetViewModel(string type)
        {
            BaseViewModel result = null;
            if (type == "ViewModelRoom1")
                result = new ViewModelRoom1();
            if (type == "ViewModelRoom2")
                result = new ViewModelRoom2();
            if (type == "ViewModelRoom3")
                result = new ViewModelRoom3();
            return result;
        }
    }
}
