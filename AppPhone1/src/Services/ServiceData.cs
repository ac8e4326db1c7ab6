/*
 * Sends GET requests built from a fixed base address, the caller's relative url and a fresh GUID,
 * and reports each response body as text through the DataCompleted event. SendCommand starts an
 * asynchronous WebClient read and passes the caller's token as user state. OpenReadCompleted reads
 * the body with GetBuffer and raises the event with that token as Command and the text as Data.
 * Failed requests show a message box and raise no event.
 */
using System;
using System.IO;
using System.Net;
using System.Windows;

namespace AppPhone1.Services
{
    public class EventResultArgs : EventArgs
    {
        private string _Command;
        private object _Data;

        public EventResultArgs()
        { }

        public EventResultArgs(string value1, object value2)
        {
            Command = value1;
            Data = value2;
        }

        public string Command
        {
            get { return this._Command; }
            set { this._Command = value; }
        }


        public object Data
        {
            get { return this._Data; }
            set { this._Data = value; }
        }
    }

    public class ServiceData
    {
        public event EventHandler<EventResultArgs> DataCompleted;

        private string uribase = "http://192.168.1.200:13000/";

        public ServiceData()
        {
        }

        public void SendCommand(string url, String token)
        {
            string uuid = System.Guid.NewGuid().ToString();
            // The GUID is appended after "&", so url "get?id=1" becomes base + "get?id=1&<guid>",
            // and each request URI differs.
            string urifinal = uribase + url.Trim() + "&" + uuid;

            System.Uri myUri = new System.Uri(urifinal);
            WebClient client = new WebClient();
            client.OpenReadCompleted += new OpenReadCompletedEventHandler(OpenReadCompleted);
            // The token comes back as e.UserState, so handlers can tell which command a result
            // answers.
            client.OpenReadAsync(myUri, token);
        }

        private void OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            if (e.Cancelled || e.Error != null)
            {
                MessageBox.Show("1:" + e.Error.Message);
                return;
            }

            String tokret = (string)e.UserState;
            string buffer = GetBuffer(e.Result);

            EventResultArgs echoMessage = new EventResultArgs(tokret, buffer);
            EventHandler<EventResultArgs> tempDataCompleted = DataCompleted;
            tempDataCompleted(this, echoMessage);
            e.Result.Close();
        }

        /// <summary>
        /// Reads the whole stream as text, then closes the reader.
        /// </summary>
        public string GetBuffer(Stream st)
        {
            string buffer = "";
            StreamReader sread = new StreamReader(st);
            buffer = sread.ReadToEnd();
            sread.Close();
            return buffer;
        }
    }
}
