/*
 * Event payload carrying the command name that started a request and the data it returned.
 */
using System;

namespace AppPhone1
{
    public class EventResultArgs : EventArgs
    {
        public EventResultArgs()
        {

        }

        /// <summary>
        /// value1 becomes Command and value2 becomes Data; ServiceData passes the command name and
        /// the response text.
        /// </summary>
        public EventResultArgs(string value1, object value2)
        {
            Command = value1;
            Data = value2;
        }

        private string _Command;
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

        private object _Data;
        public object Data
        {
            get
            {
                return _Data;
            }
            set
            {
                _Data = value;
            }
        }
    }
}
