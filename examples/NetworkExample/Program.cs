// Example of the network library on the stand-in firmware: a PPP connection over COM1,
// then Ethernet and WiFi.
using System;
using System.IO.Ports;
using GHIElectronics.NETMF.Net;
using Microsoft.SPOT.Hardware;

PPP.Enable(new SerialPort("COM1"));
Console.WriteLine("PPP enabled: " + PPP.IsEnabled);
Console.WriteLine("PPP connect: " + PPP.Connect("user", "password"));
Console.WriteLine("PPP link connected: " + PPP.IsLinkConnected);
Console.WriteLine("PPP disconnect: " + PPP.Disconnect());
PPP.Disable();
Console.WriteLine("PPP enabled: " + PPP.IsEnabled);

Ethernet.Enable();
Console.WriteLine("Ethernet enabled: " + Ethernet.IsEnabled + ", cable connected: " + Ethernet.IsCableConnected);

WiFi.Enable(SPI.SPI_module.SPI1, (Cpu.Pin)35, (Cpu.Pin)15);
Console.WriteLine("WiFi enabled: " + WiFi.IsEnabled + ", link connected: " + WiFi.IsLinkConnected);
