// Stand-in for the board's network availability events (Microsoft.SPOT.Net.NetworkInformation):
// the stand-in firmware raises them when a link comes up or goes down.
using System;

namespace Microsoft.SPOT.Net.NetworkInformation
{
    public delegate void NetworkAvailabilityChangedEventHandler(object sender, NetworkAvailabilityEventArgs e);

    public class NetworkAvailabilityEventArgs : EventArgs
    {
        public NetworkAvailabilityEventArgs(bool isAvailable)
        {
            IsAvailable = isAvailable;
        }

        public bool IsAvailable { get; private set; }
    }

    public static class NetworkChange
    {
        public static event NetworkAvailabilityChangedEventHandler NetworkAvailabilityChanged;

        internal static void OnNetworkAvailabilityChanged(bool isAvailable)
        {
            NetworkAvailabilityChangedEventHandler handler = NetworkAvailabilityChanged;
            if (handler != null) handler(null, new NetworkAvailabilityEventArgs(isAvailable));
        }
    }
}
