// Stand-in for the board's analog input and PWM (GHIElectronics.NETMF.FEZ, GHIElectronics.NETMF.Hardware).
// The analog input's raw 10-bit reading (0..1023) is the last number typed on standard input,
// 0 until one is typed; each PWM setting is printed, so the piezo's beeps can be seen.
using System;
using System.Threading;

namespace GHIElectronics.NETMF.FEZ
{
    public static class FEZ_Pin
    {
        public enum AnalogIn
        {
        }

        public enum PWM
        {
        }
    }
}

namespace GHIElectronics.NETMF.Hardware
{
    using GHIElectronics.NETMF.FEZ;

    public class AnalogIn : IDisposable
    {
        private static int raw;
        private static Thread reader;

        private int minimum = 0;
        private int maximum = 1023;

        public AnalogIn(FEZ_Pin.AnalogIn pin)
        {
            lock (typeof(AnalogIn))
            {
                if (reader == null)
                {
                    reader = new Thread(ReadTypedValues);
                    reader.IsBackground = true;
                    reader.Start();
                }
            }
        }

        private static void ReadTypedValues()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                int value;
                if (int.TryParse(line.Trim(), out value)) raw = Math.Clamp(value, 0, 1023);
            }
        }

        public void SetLinearScale(int min, int max)
        {
            minimum = min;
            maximum = max;
        }

        public int Read()
        {
            return minimum + raw * (maximum - minimum) / 1023;
        }

        public void Dispose()
        {
        }
    }

    public class PWM : IDisposable
    {
        private FEZ_Pin.PWM pin;

        public PWM(FEZ_Pin.PWM pin)
        {
            this.pin = pin;
        }

        public void Set(int freq_Hz, byte dutyCycle)
        {
            Console.WriteLine("PWM pin " + (int)pin + ": " + freq_Hz + " Hz, duty " + dutyCycle);
        }

        public void Dispose()
        {
        }
    }
}
