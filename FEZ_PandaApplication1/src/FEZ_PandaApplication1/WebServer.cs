/*
 * Brings up the Ethernet interface with fixed settings and runs an HTTP listener on the given
 * port, handing each request to its own thread. Request handlers call back into the program
 * through this class: OnNotifyParam raises NotifyParamEvent, and GetSensorValue1 reads through the
 * sensor interface.
 */
using System;
using System.Threading;
using System.Collections;
using Microsoft.SPOT.Hardware;
using GHIElectronics.NETMF.Net;


namespace FEZ_PandaApplication1
{
    public delegate void NotifyParamEventHandler(string command, Hashtable param);


    public class WebServer
    {
        /// <summary>
        /// Starts with an empty handler, so raising the event with no subscribers does not fail.
        /// </summary>
        public event NotifyParamEventHandler NotifyParamEvent = delegate { };

        private IServiceSensor sensor;
        private int c_port = 0;



        public WebServer(int value1, IServiceSensor value2)
        {
            c_port = value1;
            sensor = value2;
        }

        public void InitListener()
        {
            byte[] IIP = { 192, 168, 1, 200 };
            byte[] Sub = { 255, 255, 255, 0 };
            byte[] Gat = { 192, 168, 1, 2 };
            byte[] Mac = { 0x00, 0x88, 0x98, 0x90, 0xD4, 0xE0 };

            // The network chip and the static settings must be enabled before the listener starts.
            WIZnet_W5100.Enable(SPI.SPI_module.SPI1, (Cpu.Pin)35, (Cpu.Pin)15, true);
            GHIElectronics.NETMF.Net.NetworkInformation.NetworkInterface.EnableStaticIP(IIP, Sub, Gat, Mac);
            GHIElectronics.NETMF.Net.NetworkInformation.NetworkInterface.EnableStaticDns(new byte[] { 192, 168, 1, 2 });

            // Register requests Prefix
            HttpListener http_listener = new HttpListener("http", c_port);

            http_listener.Start();

            // Loops forever; an exception while accepting or starting one request is ignored so
            // that serving continues.
            while (true)
            {
                try
                {

                    HttpListenerContext incomingReq = http_listener.GetContext();

                    if (incomingReq == null) continue;


                    WebRequest2 wr = new WebRequest2(this, incomingReq);

                    // Each request runs on a new thread, so handlers can run alongside each other
                    // and alongside the sensor thread.
                    Thread t1 = new Thread(new ThreadStart(wr.ProcessRequest));

                    t1.Start();

                }
                catch(Exception)
                {
                }

            }
        }

        public void OnNotifyParam(string command, Hashtable param)
        {
            NotifyParamEvent(command, param);
        }

        public Object GetSensorValue1()
        {
            return sensor.GetSensorValue1();
        }

    }
}
