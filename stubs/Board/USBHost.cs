// Stand-in for the board's USB host devices (GHIElectronics.NETMF.USBHost). The board's runtime
// finds a type by its bare name in every loaded assembly; .NET searches only the caller's and the
// core library, so the same reach is given here through AppDomain.TypeResolve.
using System;
using System.Linq;

namespace GHIElectronics.NETMF.USBHost
{
    public class USBH_Device
    {
        static USBH_Device()
        {
            AppDomain.CurrentDomain.TypeResolve += (sender, e) =>
                AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(assembly => assembly.GetType(e.Name) != null);
        }
    }

    public class USBH_SerialUSB : USBH_Device
    {
        private uint serialUSBID;

        public USBH_SerialUSB(uint id)
        {
            serialUSBID = id;
        }
    }
}
