/*
 * View model behind a room screen: three commands send turn-on, turn-off and status requests for
 * the room in number through its own ServiceData, and each reply's text lands in ResponseMessage
 * for the view to show. Subclasses set number in their constructors. Each command is enabled while
 * its Visible flag is true, and all three flags start true.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using System.IO.IsolatedStorage;

namespace AppPhone1
{
    public class BaseViewModelRoom : BaseViewModel
    {
        /// <summary>
        /// One service per view model, with its completion event wired in the constructor, so every
        /// reply to this instance's requests updates ResponseMessage.
        /// </summary>
        private ServiceData service;
        #region "Constructor & Destructor"
        public BaseViewModelRoom()
        {
            service = new ServiceData();
            service.GetDataCompleted += new EventHandler<EventResultArgs>(LoadedData);
            _visibleRoomCmd1 = true;
            // The second lambda is the command's can-execute check, read from VisibleRoomCmd1.
            this._buttonRoomCmd1 = new RelayCommand((() => CommandRoomCmd1()), (() => this.VisibleRoomCmd1));
            _visibleRoomCmd2 = true;
            this._buttonRoomCmd2 = new RelayCommand((() => CommandRoomCmd2()), (() => this.VisibleRoomCmd2));
            _visibleRoomCmd3 = true;
            this._buttonRoomCmd3 = new RelayCommand((() => CommandRoomCmd3()), (() => this.VisibleRoomCmd3));
            _ResponseMessage = "";
        }
        #endregion

        #region "Properties"
        private string _ResponseMessage;

        public string ResponseMessage
        {
            get { return _ResponseMessage; }
            set
            {
                _ResponseMessage = value;
                RaisePropertyChanged("ResponseMessage");
            }
        }
        
        private RelayCommand _buttonRoomCmd1;
        private bool _visibleRoomCmd1;

        public bool VisibleRoomCmd1
        {
            get { return _visibleRoomCmd1; }
            set
            {
                _visibleRoomCmd1 = value;
            }
        }

        public RelayCommand ButtonRoomCmd1
        {
            get { return _buttonRoomCmd1; }
        }
        protected virtual void CommandRoomCmd1()
        {
            SendCommand("cmd1");
        }

        private RelayCommand _buttonRoomCmd2;
        private bool _visibleRoomCmd2;

        public bool VisibleRoomCmd2
        {
            get { return _visibleRoomCmd2; }
            set
            {
                _visibleRoomCmd2 = value;
            }
        }

        public RelayCommand ButtonRoomCmd2
        {
            get { return _buttonRoomCmd2; }
        }
        protected virtual void CommandRoomCmd2()
        {
            SendCommand("cmd2");
        }

        private RelayCommand _buttonRoomCmd3;
        private bool _visibleRoomCmd3;
        /// <summary>
        /// Room number sent with every request; it stays zero until a subclass constructor sets it.
        /// </summary>
        public int number;

        public bool VisibleRoomCmd3
        {
            get { return _visibleRoomCmd3; }
            set
            {
                _visibleRoomCmd3 = value;
            }
        }

        public RelayCommand ButtonRoomCmd3
        {
            get { return _buttonRoomCmd3; }
        }
        protected virtual void CommandRoomCmd3()
        {
            SendCommand("cmd3");
        }
        #endregion

        #region "Business Logic"
        private object syncs = new object();

        /// <summary>
        /// ServiceData maps the command name to a URL; cmd1, cmd2 and cmd3 are the names it
        /// recognizes.
        /// </summary>
        private void SendCommand(string cmd)
        {
            service.SendCommand(cmd, number);
        }
        #endregion

        #region "Event Handlers"

        /// <summary>
        /// Called when a request completes; Data is the response body that ServiceData read as a
        /// string.
        /// </summary>
        public void LoadedData(object sender, EventResultArgs args)
        {
            ResponseMessage = (string)args.Data;
        }

        #endregion
    }
}
