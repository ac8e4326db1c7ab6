// Stand-in for the board's firmware: the native side of the network library's InternalCall
// members (Ethernet, PPP, WiFi), bound to them at build time by stubs/NativeBinder. Each class
// keeps its interface's state; a PPP link comes up a moment after it is dialed, reported from
// another thread through NetworkChange, and goes down at once when hung up, as a modem does.
using System.Threading;
using Microsoft.SPOT.Net.NetworkInformation;

namespace BoardFirmware
{
    public static class Ethernet
    {
        public static bool IsEnabled { get; private set; }

        public static bool IsCableConnected
        {
            get { return IsEnabled; }
        }

        public static void Enable()
        {
            IsEnabled = true;
        }
    }

    public static class WiFi
    {
        public static bool IsEnabled { get; private set; }

        public static bool IsLinkConnected
        {
            get { return IsEnabled; }
        }

        public static void Enable_Helper(int spi, int CS, int ExtInt)
        {
            IsEnabled = true;
        }
    }

    public static class PPP
    {
        private const int Connected = 0;
        private const int Disconnected = 1;

        private static int status = Disconnected;

        /// <summary>
        /// The link kind (1 serial port, 2 USB modem) and device number given at Enable.
        /// </summary>
        public static uint Link { get; private set; }

        public static uint Device { get; private set; }

        public static bool IsEnabled { get; private set; }

        public static bool IsLinkConnected { get; private set; }

        public static void Enable_Helper(uint device_id, uint argument)
        {
            Link = device_id;
            Device = argument;
            IsEnabled = true;
        }

        public static void Disable_Helper()
        {
            IsEnabled = false;
        }

        public static void Connect_Helper(string username, string password, uint flag)
        {
            new Thread(() =>
            {
                Thread.Sleep(100);
                Report(true);
            }).Start();
        }

        public static void Disconnect_Helper()
        {
            Report(false);
        }

        public static int GetLastStatus_Helper()
        {
            return status;
        }

        private static void Report(bool linkUp)
        {
            IsLinkConnected = linkUp;
            status = linkUp ? Connected : Disconnected;
            NetworkChange.OnNetworkAvailabilityChanged(linkUp);
        }
    }
}
