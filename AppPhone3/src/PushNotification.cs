/*
 * Opens or reuses a named push notification channel, binds it to the shell tile, and reports its
 * URI through GetChannelCompleted. A new channel gets its URI later through ChannelUriUpdated. A
 * channel that is found and already has a URI reports it at once inside InitChannel. Errors report
 * an empty URI with IsConnected false.
 */
using System;
using System.Windows;
using Microsoft.Phone.Notification;

namespace AppPhone3
{
    public class PushNotification
    {
        public event EventHandler<PushChannelArgs> GetChannelCompleted;

        public PushNotification()
        {

        }

        public void InitChannel(string channelName)
        {
            HttpNotificationChannel channel = HttpNotificationChannel.Find(channelName);

            if (channel == null)
            {
                channel = new HttpNotificationChannel(channelName);
                channel.ChannelUriUpdated += new EventHandler<NotificationChannelUriEventArgs>(PushChannel_ChannelUriUpdated);
                channel.ErrorOccurred += new EventHandler<NotificationChannelErrorEventArgs>(PushChannel_ErrorOccurred);
                // Open returns before the URI exists; the URI arrives later in
                // PushChannel_ChannelUriUpdated.
                channel.Open();

                // Bind this new channel for tile events.
                if (!channel.IsShellTileBound)
                    channel.BindToShellTile();
            }
            else
            {
                string uri = channel.ChannelUri == null ? null : channel.ChannelUri.ToString();

                channel.ChannelUriUpdated += new EventHandler<NotificationChannelUriEventArgs>(PushChannel_ChannelUriUpdated);
                channel.ErrorOccurred += new EventHandler<NotificationChannelErrorEventArgs>(PushChannel_ErrorOccurred);

                if (!channel.IsShellTileBound)
                    channel.BindToShellTile();

                // A found channel with no URI yet raises nothing here and waits for
                // ChannelUriUpdated.
                if (!string.IsNullOrEmpty(uri))
                {
                    PushChannelArgs args = new PushChannelArgs(uri, true);
                    GetChannelCompleted(this, args);
                }
            }

        }

        private void PushChannel_ChannelUriUpdated(object sender, NotificationChannelUriEventArgs e)
        {
            var uri = e.ChannelUri.ToString();

            var args = new PushChannelArgs(uri, true);

            // BeginInvoke runs the handler on the UI dispatcher, where subscribers set bound
            // properties.
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                GetChannelCompleted(this,args);
            }
            );
        }

        private void PushChannel_ErrorOccurred(object sender, NotificationChannelErrorEventArgs e)
        {
            var uri = "";

            // Connected is false and the URI is empty; the error details in e are not passed on.
            var args = new PushChannelArgs(uri, false);

            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                GetChannelCompleted(this,args);
            }
            );
        }

    }
}
