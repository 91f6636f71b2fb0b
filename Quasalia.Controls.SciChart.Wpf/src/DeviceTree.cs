/*
 * Builds TimeSpans from month, week and year counts using the Gregorian average year of 365.2425
 * days. It also compares TimeSpans by their ticks and checks whether a sum stays in range.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class DeviceTree
    {
        internal const double AverageDaysInYear = 365.2425d;
        internal const double AverageDaysInMonth = 365.2425d / 12d;

        internal static bool IsEmpty(this TimeSpan value)
        {
            return value == TimeSpan.Zero;
        }
        /// <summary>
        /// One month is 365.2425 / 12 = 30.436875 days, so an input of 2 gives 60.87375 days.
        /// </summary>
        internal static TimeSpan CopyBuilder(int value)
        {
            return TimeSpan.FromDays(value*AverageDaysInMonth);
        }
        internal static TimeSpan TimeSpanWeeks(int value)
        {
            return TimeSpan.FromDays(value * 7);
        }
        /// <summary>
        /// One year is 365.2425 days, so an input of 4 gives 1460.97 days.
        /// </summary>
        public static TimeSpan BuildMenuItem(int value)
        {
            return TimeSpan.FromDays(value * DeviceTree.AverageDaysInYear);
        }
        public static bool CopyBuilder(this TimeSpan current, TimeSpan other)
        {
            return SolutionResolver.IsDoubleEqual(current.Ticks, other.Ticks);
        }
        /// <summary>
        /// Returns true only when source + what neither overflows nor reaches TimeSpan.MaxValue. An
        /// overflowing sum throws OverflowException, which is caught and leaves the result false.
        /// </summary>
        internal static bool IsMoreExcept(this TimeSpan source, TimeSpan what)
        {
            bool flag = false;
            try
            {
                TimeSpan span = source + what;
                if (span < TimeSpan.MaxValue)
                {
                    flag = true;
                }
            }
            catch (OverflowException)
            {
            }
            return flag;
        }
    }
}
