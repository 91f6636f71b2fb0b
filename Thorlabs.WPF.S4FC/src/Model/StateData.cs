using System;

namespace Thorlabs.WPF.S4FC.Model
{
    /// <summary>
    /// One sample of temperature, current and power at a time offset.
    /// </summary>
    public class StateData
    {
        public TimeSpan Time;
        public Double Temperature;
        public Double Current;
        public Double Power;
        public StateData(TimeSpan time, Double temperature, Double current, Double power)
        {
            Time = time;
            Temperature = temperature;
            Current = current;
            Power = power;
        }
    }
}
