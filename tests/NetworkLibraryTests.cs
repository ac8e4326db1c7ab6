/*
 * Calls the network library's PPP, Ethernet and WiFi classes inside the test process. It checks
 * their return values and exception messages, and the link and device numbers recorded in
 * BoardFirmware.PPP. The PPP test walks one fixed order (refused connect, enable, connect,
 * disconnect, disable) and checks the refusal allowed at each state. Each PPP test ends with
 * Disable so the enabled state does not carry over.
 */
using System;
using System.IO.Ports;
using System.Threading.Tasks;
using GHIElectronics.NETMF.Net;
using GHIElectronics.NETMF.USBHost;
using Microsoft.SPOT.Hardware;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The network library through its own classes, its natives bound to the stand-in firmware.
    /// </summary>
    public class NetworkLibraryTests
    {
        [Fact]
        public void PppOnSerialPortConnectsAndDisconnectsWithItsRefusals()
        {
            // Connect is refused while PPP is not enabled.
            Assert.Equal("PPP interface is not enabled.", Assert.Throws<Exception>(() => PPP.Connect("user", "password")).Message);

            PPP.Enable(new SerialPort("COM3"));
            // The serial path records Link 1 and Device 2 for COM3. The USB test below records
            // Link 2 and the device's own number.
            Assert.Equal(1u, BoardFirmware.PPP.Link);
            Assert.Equal(2u, BoardFirmware.PPP.Device);
            Assert.Equal("PPP interface is already enabled.", Assert.Throws<Exception>(() => PPP.Enable(new SerialPort("COM1"))).Message);

            Assert.Equal(PPP.ConnectionStatus.Connected, PPP.Connect("user", "password"));
            Assert.True(PPP.IsLinkConnected);
            Assert.Equal("PPP connection is already established", Assert.Throws<Exception>(() => PPP.Connect("user", "password")).Message);
            // Disable is refused while connected, so Disconnect has to come first.
            Assert.Equal("Can not Disable PPP while PPP connection is established", Assert.Throws<Exception>(() => PPP.Disable()).Message);

            // The stand-in modem drops the link before its hang-up call returns.
            Task<PPP.ConnectionStatus> disconnect = Task.Run(() => PPP.Disconnect());
            // Waiting at most 5 s turns a hang in Disconnect into a failure instead of a stuck
            // test run.
            Assert.True(disconnect.Wait(5000));
            Assert.Equal(PPP.ConnectionStatus.Disconnected, disconnect.Result);
            PPP.Disable();
            Assert.False(PPP.IsEnabled);
        }

        [Fact]
        public void PppOnUsbTakesOnlyASerialDevice()
        {
            // A USB device that is not a serial one is refused, and PPP stays disabled.
            Assert.Equal("No USBH_SerialUSB object", Assert.Throws<InvalidOperationException>(() => PPP.Enable(new USBH_Device())).Message);
            Assert.False(PPP.IsEnabled);

            // The number given to the serial device, here 5, is passed through unchanged as
            // Device.
            PPP.Enable(new USBH_SerialUSB(5));
            Assert.Equal(2u, BoardFirmware.PPP.Link);
            Assert.Equal(5u, BoardFirmware.PPP.Device);
            PPP.Disable();
        }

        [Fact]
        public void EthernetAndWiFiAreUpOnceEnabled()
        {
            // Both interfaces report up as soon as Enable returns, without any separate connect
            // step.
            Ethernet.Enable();
            Assert.True(Ethernet.IsEnabled);
            Assert.True(Ethernet.IsCableConnected);

            WiFi.Enable(SPI.SPI_module.SPI1, (Cpu.Pin)35, (Cpu.Pin)15);
            Assert.True(WiFi.IsEnabled);
            Assert.True(WiFi.IsLinkConnected);
        }
    }
}
