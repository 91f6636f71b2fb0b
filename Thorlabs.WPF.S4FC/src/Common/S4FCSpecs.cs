namespace Thorlabs.WPF.S4FC.Common
{
    /// <summary>
    /// Shared device limits and modes held as static settable properties. The main view model sets
    /// the defaults and the device values.
    /// </summary>
    public static class S4FCSpecs
    {
        /// <summary>
        /// True: the laser output is adjusted in mA; false: in mW.
        /// </summary>
        public static bool AdjustCurrentNotMW { get; set; }

        public static Range<double> CurrentRange { get; set; }

        public static Range<double> PowerRange { get; set; }

        public static Range<double> TemperatureRange { get; set; }

        public static int MinTemperatureStableTime { get; set; }

        public static Interval SequenceStepInterval { get; set; }

        public static double MaxCurrent { get; set; }

        public static double MaxPower { get; set; }

        public static double CurrentThreshold { get; set; }

        public static double PowerThreshold { get; set; }
    }

    public class Range<T>
    {
        public T Max { get; set; }
        public T Min { get; set; }

        public Range(T min, T max)
        {
            Min = min;
            Max = max;
        }
    }
}
