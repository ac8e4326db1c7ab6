using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Tests
{
    /// <summary>
    /// The test's own listener on 127.0.0.1, in the place of a phone's push channel: it keeps the
    /// body of each POST it gets.
    /// </summary>
    public sealed class PushReceiver : IDisposable
    {
        private HttpListener listener = new HttpListener();
        private BlockingCollection<string> bodies = new BlockingCollection<string>();

        public PushReceiver()
        {
            Uri = "http://127.0.0.1:" + FreePort() + "/channel";
            listener.Prefixes.Add(Uri + "/");
            listener.Start();
            listener.BeginGetContext(Received, null);
        }

        public string Uri { get; private set; }

        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Received(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
            }
            catch (Exception)
            {
                return;
            }
            listener.BeginGetContext(Received, null);
            bodies.Add(new StreamReader(context.Request.InputStream).ReadToEnd());
            context.Response.Close();
        }

        /// <summary>
        /// The next body received, or null when none comes in time.
        /// </summary>
        public string Next(int milliseconds = 10000)
        {
            string body;
            return bodies.TryTake(out body, milliseconds) ? body : null;
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
