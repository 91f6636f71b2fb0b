using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Converts TimeSpan data values to their number of ticks
    /// </summary>
    internal class TimeSpanSearch : TimeSpanDeltaCalculatorBase
    {
        private static TimeSpanSearch _instance;

        /// <exclude/>
        protected TimeSpanSearch()
        {
        }

        /// <summary>
        /// Provides the shared instance of <see cref="TimeSpanSearch" />
        /// </summary>
        internal static TimeSpanSearch Instance
        {
            // Created lazily with no lock, so calls from several threads at once may each create
            // an instance.
            get { return _instance ?? (_instance = new TimeSpanSearch()); }
        }

        /// <summary>
        /// Converts a TimeSpan data value to its number of ticks
        /// </summary>
        /// <param name="dataValue">The data value</param>
        /// <returns>The number of ticks</returns>
        protected override long ToTicks(IComparable dataValue)
        {
            // One tick is 100 nanoseconds, so one second becomes 10,000,000.
            return BuilderSettings.ToTimeSpan(dataValue).Ticks;
        }
    }
}
