// Stand-in for the phone's push service (Microsoft.Phone.Notification). Open gives the channel a
// URI on 127.0.0.1 (its port is PHONE_PUSH_PORT when that is set, else a free one), where it
// receives what is POSTed, answers as a push service does, and prints each notification: the tile
// the phone would show. The URI, or the error when the port can't be had, comes from another thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Microsoft.Phone.Notification
{
    public class NotificationChannelUriEventArgs : EventArgs
    {
        public NotificationChannelUriEventArgs(Uri channelUri)
        {
            ChannelUri = channelUri;
        }

        public Uri ChannelUri { get; private set; }
    }

    /// <summary>
    /// Carries no details here, unlike the phone's class, which gives the error's type, code and
    /// message.
    /// </summary>
    public class NotificationChannelErrorEventArgs : EventArgs
    {
    }

    public class HttpNotificationChannel
    {
        private static Dictionary<string, HttpNotificationChannel> opened = new Dictionary<string, HttpNotificationChannel>();

        private string name;
        private HttpListener listener = new HttpListener();

        public HttpNotificationChannel(string channelName)
        {
            name = channelName;
        }

        public event EventHandler<NotificationChannelUriEventArgs> ChannelUriUpdated;

        public event EventHandler<NotificationChannelErrorEventArgs> ErrorOccurred;

        public Uri ChannelUri { get; private set; }

        public bool IsShellTileBound { get; private set; }

        public static HttpNotificationChannel Find(string channelName)
        {
            lock (opened)
            {
                HttpNotificationChannel channel;
                return opened.TryGetValue(channelName, out channel) ? channel : null;
            }
        }

        /// <summary>
        /// Only sets the flag. Received prints every notification whether or not this was called,
        /// while the phone shows tile notifications only on a channel bound to its shell tile.
        /// </summary>
        public void BindToShellTile()
        {
            IsShellTileBound = true;
        }

        public void Open()
        {
            string port = Environment.GetEnvironmentVariable("PHONE_PUSH_PORT");
            if (string.IsNullOrEmpty(port))
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port.ToString();
                probe.Stop();
            }
            string prefix = "http://127.0.0.1:" + port + "/";
            try
            {
                listener.Prefixes.Add(prefix);
                listener.Start();
            }
            catch (HttpListenerException)
            {
                ThreadPool.QueueUserWorkItem(state => ErrorOccurred(this, new NotificationChannelErrorEventArgs()));
                return;
            }
            ChannelUri = new Uri(prefix + name);
            lock (opened)
            {
                opened[name] = this;
            }
            listener.BeginGetContext(Received, null);
            ThreadPool.QueueUserWorkItem(state => ChannelUriUpdated(this, new NotificationChannelUriEventArgs(ChannelUri)));
        }

        private void Received(IAsyncResult result)
        {
            HttpListenerContext context = listener.EndGetContext(result);
            listener.BeginGetContext(Received, null);
            Console.WriteLine("Tile on " + name + ": " + new StreamReader(context.Request.InputStream).ReadToEnd());
            context.Response.Headers["X-NotificationStatus"] = "Received";
            context.Response.Headers["X-SubscriptionStatus"] = "Active";
            context.Response.Headers["X-DeviceConnectionStatus"] = "Connected";
            context.Response.Close();
        }
    }
}
