/*
 * Holds one sample: an elapsed time with the temperature and current at that moment, all public
 * writable fields set by the constructor.
 */
using System;

namespace Thorlabs.WPF.S5FC.Model
{
    public class StateData
    {
        public TimeSpan Time;
        public Double Temperature;
        public Double Current;
        public StateData(TimeSpan time, Double temperature, Double current)
        {
            Time = time;
            Temperature = temperature;
            Current = current;
           

        }
    }
}
