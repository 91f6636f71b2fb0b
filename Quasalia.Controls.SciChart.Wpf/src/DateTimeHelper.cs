using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static partial class DateTimeHelper
    {
        /// <summary>
        /// Determines whether the specified date is valid, e.g. we can't work with DateTime values outside .NET's range, which is Jan 1 0001 and Dec 31 9999
        /// </summary>
        /// <param name="date">The date.</param>
        internal static Boolean IsValidDate(this DateTime date)
        {
            // Only the exact extreme values are rejected; dates near the limits still pass.
            return date != DateTime.MaxValue && date != DateTime.MinValue;
        }

        /// <summary>
        /// Extension method to determine whether the date (starting point) plus a timespan value is valid, by checking whether .NET can handle the TimeSpan value, BEFORE adding
        /// </summary>
        /// <param name="time"></param>
        /// <param name="timeSpan"></param>
        /// <returns></returns>
        internal static Boolean CanAdd(this DateTime time, TimeSpan timeSpan)
        {
            var validRange = false;
            // This is an estimate in years using 365 days per year; leap days are ignored, so a
            // span close to the limit can still pass and overflow.
            var numberOfDays = time.Year + (timeSpan.TotalDays/365);
            if (numberOfDays < DateTime.MaxValue.Year)
            {
                validRange = true;
            }
            return validRange;
        }

        /// <summary>
        /// Add a timespan value to a DateTime variable, adding whole years or months when the timespan is at least a year or a month
        /// </summary>
        /// <param name="time"></param>
        /// <param name="timeSpan"></param>
        internal static DateTime AddDelta(this DateTime time, TimeSpan timeSpan)
        {
            // Spans of at least a year are added as whole years and those of at least a month as
            // whole months, truncating any remainder, so that calendar steps land on the same day
            // of the year or month.
            if (DeviceTree.CopyBuilder(timeSpan, DeviceTree.BuildMenuItem(1)))
            {
                return time.AddYears((int)(timeSpan.Ticks / DeviceTree.BuildMenuItem(1).Ticks));
            }
            if (DeviceTree.CopyBuilder(timeSpan, DeviceTree.CopyBuilder(1)))
            {
                return time.AddMonths((int)(timeSpan.Ticks / DeviceTree.CopyBuilder(1).Ticks));
            }
            return time.Add(timeSpan);
        }

        /// <summary>
        /// Adding months manually
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="months">The months.</param>
        internal static DateTime AddMonthsManually(this DateTime date, int months)
        {
            Int32 offsetYears = 0, newMonth = date.Month + months;
            // Only positive overflow past December is handled; a negative months value that drops
            // below 1 makes the DateTime constructor throw.
            while (newMonth > 12)
            {
                offsetYears++;
                newMonth -= 12;
            }

            var newYear = date.Year + offsetYears;
            // The day is clamped to the target month, e.g. 31 January plus one month gives 28 or
            // 29 February.
            var newDay = Math.Min(date.Day, DateTime.DaysInMonth(newYear, newMonth));
            // Time is rebuilt from whole milliseconds, so sub-millisecond ticks and the Kind of
            // the input are not carried over.
            return new DateTime(newYear, newMonth, newDay, date.Hour, date.Minute, date.Second, date.Millisecond);
        }

        /// <summary>
        /// Adding years manually because we hit DateTime.MaxYear on DateTime.AddYears
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="years">The years.</param>
        internal static DateTime AddYearsManually(this DateTime date, int years)
        {
            // Unlike AddYears, this is built field by field; 29 February moved to a non-leap year
            // throws.
            return new DateTime(date.Year + years, date.Month, date.Day, date.Hour, date.Minute, date.Second, date.Millisecond);
        }
    }
}
