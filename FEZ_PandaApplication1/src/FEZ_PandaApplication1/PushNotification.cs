/*
 * Keeps the set of registered push addresses and posts Windows Phone tile notifications to them
 * over HTTP. Configure adds an address and turns sending on; until the first Configure, every send
 * method returns at once. SendMessage sends a temperature tile to all registered addresses, while
 * the two test methods send a fixed tile only to the address given. Each post ends with a short
 * high beep on success or a long low beep on failure, sounded through the sensor interface.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using Microsoft.SPOT;
using GHIElectronics.NETMF.Net;
using GHIElectronics.NETMF.Net.NetworkInformation;


namespace FEZ_PandaApplication1
{
    public class PushNotification
    {
        /// <summary>
        /// Used as a set: each address is stored as both key and value, and Configure skips one
        /// that is already present.
        /// </summary>
        Hashtable table;
        private IServiceSensor sensor;
        /// <summary>
        /// Once set to true it stays true; nothing here clears it.
        /// </summary>
        private bool enabled;

        public PushNotification(IServiceSensor value)
        {

            sensor = value;

            table = new Hashtable();

            enabled = false;


        }

        public void Configure(string uri)
        {

            // The beep blocks for a second before the address is stored, because Piezo.Play sleeps
            // for the whole duration.
            sensor.Beep(2000, 1000);

            if (!table.Contains(uri)) table.Add(uri, uri);

            enabled = true;

        }

        public void SendMessage(int type, double value)
        {

            if (!enabled) return;


            // Posts run one after another, and each can take up to the ten-second timeout plus a
            // beep. Many addresses therefore delay the caller, which holds Program's lock.
            foreach (DictionaryEntry d in table)
            {
                string uri = (string)d.Value;
                string message = CreateMessage(type, value);

                SendHttpRequest(uri, message);
            }
            

        }

        /// <summary>
        /// Requires enabled, like SendMessage, but posts to the given address whether or not it was
        /// registered.
        /// </summary>
        public void SendMessageTest1(string uri)
        {

            if (!enabled) return;

            string message = CreateMessage(3);

            SendHttpRequest(uri, message);


        }

        public void SendMessageTest2(string uri)
        {

            if (!enabled) return;

            string message = CreateMessage(4);

            SendHttpRequest(uri, message);


        }


        private string CreateMessage(int type)
        {

            return CreateMessage(type, 0);
        }



        /// <summary>
        /// Types 11 and 12 fill temperature tiles that show the reading, and types 3 and 4 fill
        /// fixed test tiles. Any other type yields a tile with every field empty.
        /// </summary>
        private string CreateMessage(int type, double value)
        {

            string image = "";
            string count = "";
            string title = "";
            string back = "";
            string type1 = "";
            string content = "";

            if (type == 11)
            {
                // The reading text serves both as the tile count and inside the back content.
                string value1 = value.ToString();
                image = "Tile11.png";
                count = value1;
                title = "Test tile C";
                back = "TileBack.png";
                type1 = "Temperature";
                content = "Temperature:" + value1;
            }

            if (type == 12)
            {
                string value1 = value.ToString();

                image = "Tile12.png";
                count = value1;
                title = "Test tile H";
                back = "TileBack.png";
                type1 = "Temperature";
                content = "Temperature:" + value1;
            }


            if (type == 3)
            {

                image = "Tile3.png";
                count = "1";
                title = "Test tile 1";
                back = "TileBack.png";
                type1 = "sendpush1";
                content = "Test sendpush1";
            }

            if (type == 4)
            {

                image = "Tile4.png";
                count = "2";
                title = "Test tile 2";
                back = "TileBack.png";
                type1 = "sendpush2";
                content = "Test sendpush2";
            }

            string message = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                             "<wp:Notification xmlns:wp=\"WPNotification\">" +
                             "<wp:Tile>" +
                             "<wp:BackgroundImage>" + image + "</wp:BackgroundImage>" +
                             "<wp:Count>" + count + "</wp:Count>" +
                             "<wp:Title>" + title + "</wp:Title>" +
                             "<wp:BackBackgroundImage>" + back + "</wp:BackBackgroundImage>" +
                             "<wp:BackTitle>" + type1 + "</wp:BackTitle>" +
                             "<wp:BackContent>" + content + "</wp:BackContent>" +
                             "</wp:Tile>" +
                             " </wp:Notification>";

            return message;

        }

        private void SendHttpRequest(string uri, string message)
        {


            HttpWebResponse res = null;
            HttpWebRequest req = null;


            // Network settings are printed to the debug output on every post.
            Debug.Print("Network settings:");
            Debug.Print("IP Address: " + new IPAddress(NetworkInterface.IPAddress));
            Debug.Print("Subnet Mask: " + new IPAddress(NetworkInterface.SubnetMask));
            Debug.Print("Default Getway: " + new IPAddress(NetworkInterface.GatewayAddress));
            Debug.Print("DNS Server: " + new IPAddress(NetworkInterface.DnsServer));



            try
            {

                byte[] postDataBytes = Encoding.UTF8.GetBytes(message);

                req = (HttpWebRequest)WebRequest.Create(uri);
                req.Method = "POST";
                req.ContentType = "text/xml";
                // Windows Phone push service headers: the target marks this as a tile
                // notification, and class 1 asks for immediate delivery.
                req.Headers.Add("X-WindowsPhone-Target", "token");
                req.Headers.Add("X-NotificationClass", "1");
                // The length counts the UTF-8 bytes rather than the characters, so non-ASCII text
                // is sized correctly.
                req.ContentLength = postDataBytes.Length;
                req.Timeout = 1000 * 10;

                Stream reqStream = req.GetRequestStream();
                reqStream.Write(postDataBytes, 0, postDataBytes.Length);
                reqStream.Close();


                res = (HttpWebResponse)req.GetResponse();
                if ((int)res.StatusCode == 200)
                {
                    string notificationStatus = res.Headers["X-NotificationStatus"];
                    string subscriptionStatus = res.Headers["X-SubscriptionStatus"];
                    string deviceConnectionStatus = res.Headers["X-DeviceConnectionStatus"];
                }

                // Any response that GetResponse returns without throwing counts as success and
                // gives the 8000 Hz half-second beep.
                res.Close();

                sensor.Beep(8000, 500);


            }
            catch (Exception)
            {

                // Any failure, from creating the request to reading the response, gives the 500 Hz
                // four-second beep, which blocks the caller for that long.
                sensor.Beep(500, 4000);

            }
            finally
            {
                // Runs on both paths; res is still null when the failure happened before a
                // response arrived.
                if (res != null) res.Dispose();
                if (req != null) req.Dispose();
            }





        }
    }
}
