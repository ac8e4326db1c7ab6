using System.Runtime.CompilerServices;

namespace GHIElectronics.NETMF.Net
{
    /// <summary>
    /// A class allowing management of the Ethernet adapter.
    /// </summary>
    public static class Ethernet
    {
        /// <summary>
        /// Enable the Ethernet interface.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        extern public static void Enable();

        /// <summary>
        /// Determines if the Ethernet cable is connected.
        /// </summary>
        /// <returns>True if the Ethernet cable is connected, false otherwise.</returns>
        public extern static bool IsCableConnected
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Determines if the Ethernet interface is enabled.
        /// </summary>
        /// <returns>True if the Ethernet interface is enabled, false otherwise.</returns>
        public extern static bool IsEnabled
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall)]
            get;
        }
    }
}
