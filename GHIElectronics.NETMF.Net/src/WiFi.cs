using System.Runtime.CompilerServices;
using Microsoft.SPOT.Hardware;

namespace GHIElectronics.NETMF.Net
{
    /// <summary>
    /// A class allowing management of WiFi adapter.
    /// </summary>
    public static class WiFi
    {
        /// <summary>
        /// The pin and module enums are passed to the native side as plain integers, so their
        /// numeric values must match what the native driver expects.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        static extern private void Enable_Helper(int spi, int CS, int ExtInt);

        /// <summary>
        /// Enable the WiFi interface.
        /// </summary>
        /// <param name="spi">The SPI module to used.</param>
        /// <param name="CS">The pin of the chip select.</param>
        /// <param name="ExtInt">The pin of external interruption.</param>
        public static void Enable(SPI.SPI_module spi, Cpu.Pin CS, Cpu.Pin ExtInt)
        {
            // No check is made here whether WiFi is already enabled; repeated calls go straight to
            // the native helper.
            Enable_Helper((int)spi, (int)CS, (int)ExtInt);
        }

        /// <summary>
        /// Determines if the WiFi interface is enabled.
        /// </summary>
        /// <returns>True if the WiFi interface is enabled, false otherwise.</returns>
        public extern static bool IsEnabled {
            // Reads state held by the native driver; nothing is cached on the managed side.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Determines if a WiFi link is established.
        /// IsEnabled and IsLinkConnected must be true for NetworkInterface.IsNetworkInterfaceAvailable to be true.
        /// </summary>
        /// <exception cref="System.InvalidOperationException"/>
        /// <returns>True if the WiFi link is established, false otherwise.</returns>
        /// <remarks>This function can be subscribed to the event NetworkChange.NetworkAvailabilityChangedEvent.</remarks>
        public extern static bool IsLinkConnected {
            // Both this and IsEnabled must be true before the network interface counts as
            // available.
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }
    }
}
