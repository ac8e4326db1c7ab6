/*
 * Lets the web and notification code read the temperature and sound the buzzer.
 */
using System;

namespace FEZ_PandaApplication1
{
    public interface IServiceSensor
    {
        Object GetSensorValue1();
        void Beep(int freq, int duration);     
    }
}
