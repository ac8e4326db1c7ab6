/*
 * Small drivers for a thermometer on an analog input and a buzzer driven by PWM.
 */
using System;
using Microsoft.SPOT;
using System.Threading;
using GHIElectronics.NETMF.Hardware;

namespace GHIElectronics.NETMF.FEZ
{
    public static class FEZ_Components
    {
        public class Thermometer: IDisposable
        {
            private AnalogIn adc;

            public void Dispose()
            {
                adc.Dispose();
            }

            public Thermometer(FEZ_Pin.AnalogIn pin)
            {
                adc = new AnalogIn(pin);
                // Maps the full ADC range linearly onto -22 to 56, so Read returns whole degrees
                // Celsius.
                adc.SetLinearScale(-22, 56);
            }

            public int GetTemperatureCelsius()
            {
                return adc.Read();
            }

            public int GetTemperatureFahrenheit()
            {
                int temp = GetTemperatureCelsius();
                // Integer math truncates: 26 gives 234 / 5 = 46, plus 32 is 78 rather than 78.8.
                return ((temp * 9) / 5) + 32;
            }
        }

        public class Piezo: IDisposable
        {
            private PWM pwm;

            public Piezo(FEZ_Pin.PWM pin)
            {
                pwm = new PWM(pin);
            }

            public void Dispose()
            {
                pwm.Dispose();
            }

            public void Play(int freq_Hz, int duration_mSec)
            {
                // A 50 percent duty cycle sounds the tone and the caller is blocked for the
                // duration; duty 0 then silences it.
                pwm.Set(freq_Hz, 50);
                Thread.Sleep(duration_mSec);
                pwm.Set(freq_Hz, 0);
            }

            public void Play(int[] freqs, int[] durations_mSec)
            {
                if (freqs.Length != durations_mSec.Length) throw new ArgumentException("Arrays must be of the same length.");
                for (int i = 0; i < freqs.Length; i++)
                {
                    Play(freqs[i], durations_mSec[i]);
                }

            }
  
        }
    }
}
