using System;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Threading;
using GHIElectronics.NETMF.USBHost;
using Microsoft.SPOT.Net.NetworkInformation;

namespace GHIElectronics.NETMF.Net
{
    /// <summary>
    /// A class allowing management of PPP connection interface.
    /// </summary>
    public static class PPP
    {
        public enum ConnectionStatus
        {
            /// <summary>
            /// Normal status.
            /// </summary>
            Connected = 0,
            
            /// <summary>
            /// Normal status.
            /// </summary>
            Disconnected = 1,
            
            /// <summary>
            /// Failed to connect status.
            /// </summary>
            Connection_Faild = 2,

            /// <summary>
            /// Failed to authenticate status.
            /// </summary>
            Authentication_Faild = 3
        };

        private static ManualResetEvent connect_blocking = new ManualResetEvent(false);
        private static ManualResetEvent disconnect_blocking = new ManualResetEvent(false);
        
        static private USBH_Device usbDevice;

        /// <summary>
        /// Enable the PPP interface.
        /// </summary>
        /// <param name="serial">The serial port used for PPP connection. "COM&lt;n&gt;" where n is the port number starting from 1.</param>
        /// <exception cref="System.Exception"/>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public static void Enable(SerialPort serial)
        {
            if (!IsEnabled)
            {
                // Only the fourth character of the port name is used, so "COM1" gives device 0 and
                // "COM3" gives device 2. A port number with two digits would be read as its first
                // digit only.
                uint devno = (uint)(serial.PortName[3] - '0') - 1;

                // The first argument 1 selects a serial-port link, and 2 selects a USB modem link.
                Enable_Helper(1, devno);
            }
            else
            {
                throw new System.Exception("PPP interface is already enabled.");
            }
        }

        /// <summary>
        /// Enable the PPP interface.
        /// </summary>
        /// <param name="usbDevice">The USB Host device used for PPP connection.</param>
        /// <remarks>
        /// If the device parameter has type USBH_SerialUSB then the PPP connection use it.
        /// </remarks>
        /// <exception cref="System.Exception"/>
        public static void Enable(USBH_Device usbDevice)
        {
            // This overload is not marked Synchronized, unlike the serial overload.
            if (!IsEnabled)
            {
                uint devno = 0;

                try
                {
                    // The device number comes from a non-public field read by reflection. Any
                    // failure here, including a device that is not a USBH_SerialUSB, becomes an
                    // InvalidOperationException.
                    Type t = Type.GetType("GHIElectronics.NETMF.USBHost.USBH_SerialUSB");
                    FieldInfo fi = t.GetField("serialUSBID", BindingFlags.Instance | BindingFlags.NonPublic);

                    devno = (uint)fi.GetValue(usbDevice);
                }
                catch
                {
                    throw new InvalidOperationException("No USBH_SerialUSB object");
                }

                // The device is stored before the native enable call. It is cleared again if that
                // call throws, so the field never holds a device for an interface that failed to
                // start.
                PPP.usbDevice = usbDevice;

                try
                {
                    Enable_Helper(2, devno);
                }
                catch
                {
                    PPP.usbDevice = null;
                    throw;
                }
            }
            else
            {
                throw new Exception("PPP interface is already enabled.");
            }
        }

        /// <summary>
        /// Disable the PPP interface.
        /// </summary>
        /// <exception cref="System.Exception"/>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public static void Disable()
        {
            // Disabling is refused while the last native status reports a live connection. The
            // caller must disconnect first.
            if (GetLastStatus_Helper() == ConnectionStatus.Connected)
            {
                throw new System.Exception("Can not Disable PPP while PPP connection is established");
            }

            try
            {
                Disable_Helper();
            }
            finally
            {
                // The stored USB device is released even when the native disable throws.
                PPP.usbDevice = null;
            }
        }

        /// <summary>
        /// Determines if the PPP interface is enabled.
        /// </summary>
        /// <returns>True if the PPP interface is enabled, false otherwise.</returns>
        public extern static bool IsEnabled
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }


        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern static private void Enable_Helper(uint device_id, uint argument);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern static private void Disable_Helper();

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern static private void Connect_Helper(String username, String password, uint flag);

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern static private void Disconnect_Helper();

        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern static private ConnectionStatus GetLastStatus_Helper();

        /// <summary>
        /// Determines if PPP connection is established.
        /// </summary>
        /// <exception cref="System.InvalidOperationException"/>
        /// <returns>True if the PPP connection is established, false otherwise.</returns>
        /// <remarks>This function can be subscribed to the event NetworkChange.NetworkAvailabilityChangedEvent.</remarks>
        public extern static bool IsLinkConnected
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Initiated a PPP connection.
        /// </summary>
        /// <param name="username">Network access user name.</param>
        /// <param name="password">Network access password.</param>
        /// <exception cref="System.Exception"/>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public static ConnectionStatus Connect(String username, String password)
        {
            ConnectionStatus status;

            if (IsEnabled)
            {
                if (!IsLinkConnected)
                {
                    connect_blocking.Reset();
                    // The handler is attached before dialing so that an availability change raised
                    // during Connect_Helper is not missed.
                    NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);

                    try
                    {

                        Connect_Helper(username, password, 0);

                        // Blocks until the handler sees the link come up, or sees it report not
                        // available. A failed dial raises no event when the network was already
                        // unavailable, so the wait ends after a minute at the latest.
                        connect_blocking.WaitOne(60000, false);
                        
                    }
                    finally
                    {
                        // The handler is detached whether dialing succeeds or throws; an exception
                        // from dialing goes on to the caller.
                        NetworkChange.NetworkAvailabilityChanged -= NetworkChange_NetworkAvailabilityChanged;
                    }

                    // The result comes from the native last status, not from which event released
                    // the wait. For example, a failed dial returns Connection_Faild or
                    // Authentication_Faild.
                    status = GetLastStatus_Helper();                    
                }
                else
                {
                    throw new System.Exception("PPP connection is already established");
                }
            }
            else
            {
                throw new System.Exception("PPP interface is not enabled.");
            }

            return status;
        }

        /// <summary>
        /// Close a PPP connection.
        /// </summary>
        /// <exception cref="System.Exception"/>
        public static ConnectionStatus Disconnect()
        {
            if (IsEnabled)
            {
                disconnect_blocking.Reset();

                // The handler is attached before the native disconnect starts, so that an
                // availability change raised during Disconnect_Helper is not missed.
                NetworkChange.NetworkAvailabilityChanged += NetworkChange_NetworkAvailabilityChanged;

                Disconnect_Helper();

                // A link that was already down raises no event, so this wait too ends after a
                // minute at the latest.
                disconnect_blocking.WaitOne(60000, false);
                NetworkChange.NetworkAvailabilityChanged -= NetworkChange_NetworkAvailabilityChanged;

                return GetLastStatus_Helper();
            }
            else
            {
                throw new System.Exception("PPP interface is not enabled.");
            }
        }

        /// <summary>
        /// Shared by Connect and Disconnect. A loss of availability releases both waits, because a
        /// failed dial also ends with the link down.
        /// </summary>
        private static void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            if (IsEnabled)
            {
                if (e.IsAvailable)
                {
                    if (IsLinkConnected)
                    {
                        connect_blocking.Set();
                    }
                }
                else
                {
                    if (!IsLinkConnected)
                    {
                        connect_blocking.Set();
                        disconnect_blocking.Set();
                    }
                }
            }
        }
    }
}
