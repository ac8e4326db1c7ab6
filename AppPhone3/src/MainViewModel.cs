/*
 * Drives the main page: it opens a push channel, registers the channel's URI with a local HTTP
 * service, then sends room commands and shows the replies. The constructor subscribes to the
 * ServiceData and PushNotification events before calling InitChannel. The chain then runs: channel
 * reply, register request, register reply, automatic cmd1, cmd1 reply. ResponseMess and
 * ResponseTemp raise PropertyChanged so bound text updates. The isbusy flag lets the buttons have
 * only one command request in flight at a time.
 */
using System;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight;

namespace AppPhone3
{
    public class MainViewModel : BaseViewModel
    {

        private object syncs = new object();

        /// <summary>
        /// True while a command request is pending; the three button handlers return at once while
        /// it is set, and CommandCompleted resets it.
        /// </summary>
        private bool isbusy = false;

        private ServiceData service;

        private PushNotification channel;

        private string _ResponseTemp;

        /// <summary>
        /// ResponseTemp
        /// </summary>
        public string ResponseTemp
        {
            get
            {
                return _ResponseTemp;
            }
            set
            {
                _ResponseTemp = value;

                RaisePropertyChanged("ResponseTemp");
            }
        }

        private string _ResponseMess;

        /// <summary>
        /// ResponseMess
        /// </summary>
        public string ResponseMess
        {
            get
            {
                return _ResponseMess;
            }
            set
            {
                _ResponseMess = value;

                RaisePropertyChanged("ResponseMess");
            }
        }

        public MainViewModel()
            : base()
        {
            isbusy = false;
            ResponseMess = "Init channel";
            service = new ServiceData();
            channel = new PushNotification();
            service.GetDataCompleted += new EventHandler<EventResultArgs>(this.CommandCompleted);
            // Both subscriptions must come before InitChannel below, because an existing channel
            // that already has a URI raises GetChannelCompleted synchronously inside that call.
            channel.GetChannelCompleted += new EventHandler<PushChannelArgs>(this.ChannelCompleted);

            // Init Command Room1
            {
                _visibleRoomCmd1 = true;

                // CanExecute reads VisibleRoomCmd1, not isbusy, so the button stays enabled while
                // busy and extra presses are dropped inside CommandRoomCmd1 instead.
                _buttonRoomCmd1 = new RelayCommand(() => this.CommandRoomCmd1(), () => this.VisibleRoomCmd1);
            }

            // Init Command Room2
            {
                _visibleRoomCmd2 = true;

                _buttonRoomCmd2 = new RelayCommand(() => this.CommandRoomCmd2(), () => this.VisibleRoomCmd2);
            }

            // Init Command Room3
            {
                _visibleRoomCmd3 = true;

                _buttonRoomCmd3 = new RelayCommand(() => this.CommandRoomCmd3(), () => this.VisibleRoomCmd3);
            }

            // The channel name is the key HttpNotificationChannel.Find looks up, so a later launch
            // reuses the same channel instead of creating a new one.
            channel.InitChannel("channel1");
        }

        public void ChannelCompleted(object sender, PushChannelArgs args)
        {
            // An error from the channel arrives with IsConnected false and an empty URI, so the
            // status shows IsConnected:False and nothing is registered.
            ResponseMess = "IsConnected:" + args.IsConnected.ToString();

            if (args.IsConnected)
                  service.RegisterUri(args.UriChannel);
        }

        /// <summary>
        /// Data1 is the status text and Data2 is the second value. A reply to "register"
        /// immediately sends cmd1, so the first status appears without a button press, and the
        /// buttons stay busy until that reply comes.
        /// </summary>
        public void CommandCompleted(object sender, EventResultArgs args)
        {
            ResponseTemp = args.Data2;

            ResponseMess = args.Data1;

            // Example: a reply tagged "register" sets isbusy true and sends cmd1; the cmd1 reply
            // then carries Command "cmd1", so isbusy turns false and button presses are accepted
            // again.
            isbusy = args.Command == "register";

            if (isbusy)
                service.SendCommand("cmd1");
        }

        private RelayCommand _buttonRoomCmd1;

        /// <summary>
        /// ButtonRoomCmd1
        /// </summary>
        public RelayCommand ButtonRoomCmd1
        {
            get
            {
                return _buttonRoomCmd1;
            }
        }

        private bool _visibleRoomCmd1;

        /// <summary>
        /// VisibleRoomCmd1
        /// </summary>
        public bool VisibleRoomCmd1
        {
            get
            {
                return _visibleRoomCmd1;
            }
            set
            {
                _visibleRoomCmd1 = value;
            }
        }

        /// <summary>
        /// CommandRoomCmd1
        /// </summary>
        protected virtual void CommandRoomCmd1()
        {
            if (isbusy)
                return;

            // Set before sending, so a second press during the request, for example on
            // ButtonRoomCmd2, hits that handler's guard and returns.
            isbusy = true;

            ResponseMess = "cmd1";

            SendCommand("cmd1");
        }

        private RelayCommand _buttonRoomCmd2;

        /// <summary>
        /// ButtonRoomCmd2
        /// </summary>
        public RelayCommand ButtonRoomCmd2
        {
            get
            {
                return _buttonRoomCmd2;
            }
        }

        private bool _visibleRoomCmd2;

        /// <summary>
        /// VisibleRoomCmd2
        /// </summary>
        public bool VisibleRoomCmd2
        {
            get
            {
                return _visibleRoomCmd2;
            }
            set
            {
                _visibleRoomCmd2 = value;
            }
        }

        /// <summary>
        /// CommandRoomCmd2
        /// </summary>
        protected virtual void CommandRoomCmd2()
        {
            if (isbusy)
                return;

            isbusy = true;

            ResponseMess = "cmd2";

            SendCommand("cmd2");
        }

        private RelayCommand _buttonRoomCmd3;

        /// <summary>
        /// ButtonRoomCmd3
        /// </summary>
        public RelayCommand ButtonRoomCmd3
        {
            get
            {
                return _buttonRoomCmd3;
            }
        }

        private bool _visibleRoomCmd3;

        /// <summary>
        /// VisibleRoomCmd3
        /// </summary>
        public bool VisibleRoomCmd3
        {
            get
            {
                return _visibleRoomCmd3;
            }
            set
            {
                _visibleRoomCmd3 = value;
            }
        }

        /// <summary>
        /// CommandRoomCmd3
        /// </summary>
        protected virtual void CommandRoomCmd3()
        {
            if (isbusy)
                return;

            isbusy = true;

            ResponseMess = "cmd3";

            SendCommand("cmd3");
        }

        /// <summary>
        /// Forwards to ServiceData, whose reply reaches CommandCompleted with Command equal to cmd.
        /// </summary>
        private void SendCommand(string cmd)
        {
            service.SendCommand(cmd);
        }
    }
}
