/*
 * Ties a temperature sensor, two LEDs, a buzzer, a push-notification sender and a web server
 * together. Main builds the Program. The Program starts a thread that reads the sensor every five
 * seconds, then runs the web server loop on the main thread. A reading that enters the low or high
 * band lights one LED and pushes a tile. Web commands register a push address or send test tiles.
 * Readings and commands both take the sync lock, so they never use push or the band state at the
 * same time.
 */
using System;
using System.Threading;
using System.Collections;
using Microsoft.SPOT;
using Microsoft.SPOT.Hardware;
using GHIElectronics.NETMF.Hardware;
using GHIElectronics.NETMF.Net;
using GHIElectronics.NETMF.Net.NetworkInformation;
using GHIElectronics.NETMF.FEZ;

namespace FEZ_PandaApplication1
{
   public class Program:IServiceSensor
   {

       object sync;
        private PushNotification push;

        private FEZ_Components.Thermometer sensor1;
        private FEZ_Components.Piezo piezo;
        OutputPort ledG;
        OutputPort ledR;

        double range1;
        double range2;

        /// <summary>
        /// Band of the latest reading (1 low, 2 high) and of the one before it. 0 means no band has
        /// been seen yet, so the first low or high reading always notifies.
        /// </summary>
        int rangecur;
        int rangepre;


       static public void Main()
       {
           Program p = new Program();

           try
           {
               p.StartProgram();
           }
           catch (Exception e)
           {
               Debug.Print(e.Message);
           }

       }

       void StartProgram()
       {

            // Must exist before ConfigureSensor, whose thread locks on it at once.
            sync = new Object();

            ConfigureSensor();

            WebServer wsv = new WebServer(13000, this);
            wsv.NotifyParamEvent += NotifyParam;

            // Blocks forever serving requests, so StartProgram and Main do not return normally.
            wsv.InitListener();


       }

       


       void ConfigureSensor()
       {
           range1 = 28.0;
           range2 = 33.0;

           rangecur = 0;
           rangepre = 0;

            ledG = new OutputPort((Cpu.Pin)31, false);
            ledR = new OutputPort((Cpu.Pin)18, false);

            sensor1 = new FEZ_Components.Thermometer((FEZ_Pin.AnalogIn)3);
            piezo = new FEZ_Components.Piezo((FEZ_Pin.PWM)3);


            Thread sensorThread = new Thread(SensorMonitor);

            // Assigned before the thread starts, because each reading may call push.SendMessage.
            push = new PushNotification(this);

            sensorThread.Start();
       }

        public void SensorMonitor()
        {

            while(true)
            {
                GetSensorValue1();
                Thread.Sleep(5000);
            }
        }

        private void NotifyParam(string command, Hashtable param)
       {
            // Sends run while the lock is held, so a sensor reading waits until a command's posts
            // and beeps finish.
            lock (sync)
            {

                string uri = (string)param["uri"];

                if (command == "register")
                {
                    push.Configure(uri);
                }

                if (command == "command2")
                {
                    push.SendMessageTest1(uri);
                }

                if (command == "command3")
                {
                    push.SendMessageTest2(uri);
                }
            }

        }

        public Object GetSensorValue1()
        {
            double val = 0;            
            

            lock (sync)
            {
                val = sensor1.GetTemperatureCelsius();

                // Readings between range1 and range2 leave rangecur unchanged, so a message goes
                // out only on entering another band: 27 gives band 1 and a low tile, 30 keeps band
                // 1 silently, and 34 gives band 2 and a high tile.
                if (val < range1)
                {
                    rangecur = 1;

                    if (rangecur != rangepre)
                    {
                        ledG.Write(true);
                        ledR.Write(false);
                        push.SendMessage(11, val);
                    }

                }
                if (val > range2)
                {
                    rangecur = 2;

                    if (rangecur != rangepre)
                    {
                        ledR.Write(true);
                        ledG.Write(false);

                        push.SendMessage(12, val);
                    }
                }

                rangepre = rangecur;

            }

            return val;
        }

        public void Beep( int freq, int duration)
        {
            piezo.Play(freq, duration);
        }

    }
}
