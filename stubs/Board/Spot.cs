// Stand-in for the .NET Micro Framework (Microsoft.SPOT, Microsoft.SPOT.Hardware) as the board
// program calls it: debug output goes to standard output, and each output port prints its pin
// and level when written, so the LEDs can be seen.
using System;
using System.Resources;

namespace Microsoft.SPOT
{
    public static class Debug
    {
        public static void Print(string text)
        {
            Console.WriteLine(text);
        }
    }

    public static class ResourceUtility
    {
        public static object GetObject(ResourceManager rm, Enum id)
        {
            return rm.GetObject(id.ToString());
        }
    }
}

namespace Microsoft.SPOT.Hardware
{
    public static class Cpu
    {
        public enum Pin
        {
        }
    }

    public static class SPI
    {
        public enum SPI_module
        {
            SPI1
        }
    }

    public class OutputPort
    {
        private Cpu.Pin pin;

        public OutputPort(Cpu.Pin portId, bool initialState)
        {
            pin = portId;
        }

        public void Write(bool state)
        {
            Console.WriteLine("OutputPort pin " + (int)pin + ": " + state);
        }
    }
}
