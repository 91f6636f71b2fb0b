/*
 * Plain data holders shared across the application. A static class keeps process-wide limits and
 * timings (current and temperature ranges, a minimum stable time and two intervals) that any code
 * can assign or read. A record class carries one device's reported specs, filled through its
 * constructor. A generic class is a simple min/max pair.
 */
using System;

namespace Thorlabs.WPF.S5FC.Common
{
    public static class S5FCSpecs
    {

        /// <summary>
        /// Each static property starts out null (or 0 for the int) until some caller assigns it, so
        /// these must be set before anything reads their bounds.
        /// </summary>
        public static Range<double> CurrentRange { get; set; }

        public static Range<double> TemperatureRange { get; set; }

        public static int MinTemperatureStableTime { get; set; }
        public static Interval PollingInterval { get; set; }
        public static Interval SequenceStepInterval { get; set; }
    }
    public class DeviceSpecs
    {
        /// <summary>
        /// The seven parameters are stored as given, with no checks, so empty strings or zero
        /// values pass straight through.
        /// </summary>
        public DeviceSpecs(double waveLength, double pOut, double iOp, double iMon, double iTh, string serialNumber, string product)
        {
            WaveLength = waveLength;
            POut = pOut;
            IOp = iOp;
            IMon = iMon;
            ITh = iTh;
            SerialNumber = serialNumber;
            Product = product;
        }
        public double WaveLength
        { get; set; }

        public double POut
        { get; set; }

        public double IOp
        { get; set; }

        public double IMon
        { get; set; }

        public double ITh
        { get; set; }

        public string SerialNumber
        { get; set; }

        public string Product
        { get; set; }

    }
    /// <summary>
    /// Min and Max are not checked against each other. The two-argument constructor stores them as
    /// given, and the parameterless one leaves both at default(T).
    /// </summary>
    public class Range<T>
    {
        public T Max { get; set; }
        public T Min { get; set; }
        public Range()
        { }

        public Range(T min, T max)
        {
            Min = min;
            Max = max;
        }
    }
}
