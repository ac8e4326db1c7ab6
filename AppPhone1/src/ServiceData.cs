/*
 * Turns a room command into an HTTP GET on a fixed base URI and raises GetDataCompleted with the
 * response text when the download succeeds.
 */
using System;
using System.Windows;
using System.Net;
using System.IO;

namespace AppPhone1
{
    public class ServiceData
    {
        private string uribase = "http://127.0.0.1:13000/";

        public event EventHandler<EventResultArgs> GetDataCompleted;

        public ServiceData()
        {
        }

        public void SendCommand(string cmd, int number)
        {
            string command = "";
            // The new GUID appended after '&' makes every request URI distinct: for example, cmd2
            // with number 3 gives turnOff?number=3&<guid>.
            string id = Guid.NewGuid().ToString();
            // An unknown cmd leaves command empty, so the request is the base URI, '&' and the
            // GUID.
            if (cmd == "cmd1") command = "turnOn?number={0}";
            if (cmd == "cmd2") command = "turnOff?number={0}";
            if (cmd == "cmd3") command = "status?number={0}";
            command = string.Format(command, number).Trim();
            string uri = uribase + command + "&" + id;
            Uri u = new Uri(uri);
            WebClient w = new WebClient();
            w.OpenReadCompleted += new OpenReadCompletedEventHandler(OpenReadCompleted);
            // cmd travels as UserState so the completion handler can report which command the
            // reply belongs to.
            w.OpenReadAsync(u, cmd);
        }

        private void OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            string cmd = (string)e.UserState;

            if (!e.Cancelled && e.Error == null)
            {
                string result = GetBuffer(e.Result);
                EventResultArgs args = new EventResultArgs(cmd, result);
                GetDataCompleted(this, args);
                e.Result.Close();
            }
            else
            {
                MessageBox.Show(e.Error.Message);
            }
        }

        /// <summary>
        /// Reads the whole stream as text; closing the reader also closes the stream.
        /// </summary>
        public string GetBuffer(Stream st)
        {
            string data = "";
            StreamReader sr = new StreamReader(st);
            data = sr.ReadToEnd();
            sr.Close();
            return data;
        }
    }
}
