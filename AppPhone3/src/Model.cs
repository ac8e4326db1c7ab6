/*
 * Holds the HTTP client for a local service, plus the event argument types that carry its replies
 * and push channel results. ServiceData builds a GET URL for each request, tags it with the
 * command name as user state, and on completion reads the body as text. EventResultArgs splits
 * that text on '|' into Data1 and Data2 and is raised through GetDataCompleted. PushChannelArgs
 * only carries a channel URI and a connected flag.
 */
using System;
using System.Net;
using System.IO;
using System.Windows;
using GalaSoft.MvvmLight;

namespace AppPhone3
{
    /// <summary>
    /// EventArgs
    /// </summary>
    public class EventResultArgs : EventArgs
    {
        /// <summary>
        /// Init
        /// </summary>
        public EventResultArgs()
            : base()
        {

        }

        /// <summary>
        /// Init
        /// </summary>
        public EventResultArgs(string value1, string value2)
            : base()
        {
            // value1 is the command tag and value2 is the raw reply; for example, "Room ok | 21"
            // gives Data1 "Room ok" and Data2 "21". A reply without '|' makes subs[1] out of range
            // and throws, and text after a second '|' is dropped.
            Command = value1;

            char[] separators = new char[] { '|' };
            string[] subs = value2.Split(separators);

            Data1 = subs[0].Trim();
            Data2 = subs[1].Trim();
        }

        private string _Command;

        /// <summary>
        /// Command
        /// </summary>
        public string Command
        {
            get
            {
                return _Command;
            }
            set
            {
                _Command = value;
            }
        }
        private string _Data1;

        /// <summary>
        /// Data1
        /// </summary>
        public string Data1
        {
            get
            {
                return _Data1;
            }
            set
            {
                _Data1 = value;
            }
        }
        private string _Data2;

        /// <summary>
        /// Data2
        /// </summary>
        public string Data2
        {
            get
            {
                return _Data2;
            }
            set
            {
                _Data2 = value;
            }
        }
    }

    public class ServiceData
    {
        public event EventHandler<EventResultArgs> GetDataCompleted;

        /// <summary>
        /// Every request URL starts with this base; the command path and query are appended
        /// directly.
        /// </summary>
        private string uribase = "http://127.0.0.1:13000/";

        /// <summary>
        /// The push channel URI from RegisterUri; it is null until then, and string concatenation
        /// turns null into an empty uri= value.
        /// </summary>
        private string uripush = null;

        public ServiceData()
        {
        }

        public void RegisterUri(string uri)
        {
            string command = "register?uri=" + uri;
            string guid = System.Guid.NewGuid().ToString();
            string data = this.uribase + command + "&" + guid;
            Uri url = new Uri(data);
            WebClient webClient = new WebClient();
            webClient.OpenReadCompleted += new OpenReadCompletedEventHandler(this.OpenReadCompleted);
            webClient.OpenReadAsync(url, "register");

            // Stored after the request starts, but the reply is handled later on completion, so
            // the cmd1 sent from the register reply already sees this URI.
            uripush = uri;
        }

        public void SendCommand(string cmd)
        {
            string command = "";

            // A fresh GUID appended after '&' makes each request URL distinct.
            string guid = System.Guid.NewGuid().ToString();

            if (cmd == "cmd1")
                command = "command1?uri=" + uripush;

            if (cmd == "cmd2")
                command = "command2?uri=" + uripush;

            if (cmd == "cmd3")
                command = "command3?uri=" + uripush;

            // Example: cmd2 gives base + "command2?uri=" + uripush + "&" + guid. An unknown cmd
            // leaves command empty, giving base + "&" + guid.
            string data = this.uribase + command + "&" + guid;
            Uri url = new Uri(data);
            WebClient webClient = new WebClient();
            webClient.OpenReadCompleted += new OpenReadCompletedEventHandler(this.OpenReadCompleted);
            webClient.OpenReadAsync(url, cmd);
        }

        private void OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            // UserState is the tag passed to OpenReadAsync: "register" or the cmd name.
            string command = (string)e.UserState;

            // On failure only a message box is shown; GetDataCompleted is not raised, so
            // subscribers see no reply.
            if (e.Cancelled || e.Error != null)
            {
                // Message
                MessageBox.Show(e.Error != null ? e.Error.Message : "Cancelled");
            }
            else
            {
                // Get buffer response
                string buffer = this.GetBuffer(e.Result);

                // Process result
                EventResultArgs result = new EventResultArgs(command, buffer);

                GetDataCompleted(this,result);

                // Close
                e.Result.Close();
            }
        }

        /// <summary>
        /// Reads the whole stream as text; closing the reader also closes the stream.
        /// </summary>
        public string GetBuffer(Stream st)
        {
            string buffer = "";

            StreamReader reader = new StreamReader(st);
            buffer = reader.ReadToEnd();
            reader.Close();

            return buffer;
        }
    }

    /// <summary>
    /// EventArgs
    /// </summary>
    public class PushChannelArgs : EventArgs
    {
        /// <summary>
        /// Init
        /// </summary>
        public PushChannelArgs()
            : base()
        {

        }

        /// <summary>
        /// Init
        /// </summary>
        public PushChannelArgs(string value1, bool value2)
            : base()
        {
            UriChannel = value1;

            IsConnected = value2;
        }
       
        private string _UriChannel;

        /// <summary>
        /// UriChannel
        /// </summary>
        public string UriChannel
        {
            get
            {
                return _UriChannel;
            }
            set
            {
                _UriChannel = value;
            }
        }

        private bool _IsConnected;

        /// <summary>
        /// IsConnected
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return _IsConnected;
            }
            set
            {
                _IsConnected = value;
            }
        }
    }

}
