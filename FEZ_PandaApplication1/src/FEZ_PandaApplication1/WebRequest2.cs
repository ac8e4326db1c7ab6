/*
 * Answers a parsed request by reading the "command" entry from the parameter table and sending a
 * one-line text reply built from a label, the current time, a pipe and a value. "command1" replies
 * with a sensor value read from the base class. The three other recognised commands first pass the
 * command and table to OnNotifyParam, then reply with a fixed "0".
 */
using System;
using Microsoft.SPOT;
using Microsoft.SPOT.Net.NetworkInformation;
using GHIElectronics.NETMF.FEZ;
using GHIElectronics.NETMF.Hardware;
using GHIElectronics.NETMF.Net;
using GHIElectronics.NETMF.Net.NetworkInformation;
using System.Collections;

namespace FEZ_PandaApplication1
{
    public class WebRequest2 : WebRequest1
    {
        public WebRequest2(WebServer value1, HttpListenerContext value2) : base(value1, value2)
        { }

        protected override void OnProcessRequestG(string url, string input, Hashtable table)
        {
            // A missing "command" key gives null, which matches no check below, so this method
            // sends no reply.
            string cmd = (string)table["command"];

            if (cmd == "command1")
            {
                object result = this.GetSensorValue1();
                this.GetResultCmd1(result.ToString(), table);
            }
            if (cmd == "command2")
            {
                // OnNotifyParam finishes before the reply is sent.
                this.OnNotifyParam(cmd, table);
                this.GetResultCmd2(table);
            }
            if (cmd == "command3")
            {
                this.OnNotifyParam(cmd, table);
                this.GetResultCmd3(table);
            }
            if (cmd == "register")
            {
                this.OnNotifyParam(cmd, table);
                this.GetResultCmd4(table);
            }
        }

        private void GetResultCmd1(string value, Hashtable table)
        {
            string content = "getvalue => " + DateTime.Now.ToString();
            // The value comes after the pipe, so a client can split the reply at "|".
            content = content + "|" + value;
            base.SendResponse(content);
        }
        private void GetResultCmd2(Hashtable table)
        {
            string content = "sendpush1 -> " + DateTime.Now.ToString();
            content = content + "|0" ;
            base.SendResponse(content);
        }
        private void GetResultCmd3(Hashtable table)
        {
            string content = "sendpush2 -> " + DateTime.Now.ToString();
            content = content + "|0";
            base.SendResponse(content);
        }

        private void GetResultCmd4(Hashtable table)
        {
            string content = "registred:" + DateTime.Now.ToString();
            content = content + "|0";
            base.SendResponse(content);
        }
    }
}
