using System;
using System.Collections.Generic;
using System.Linq;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Contains helpers for rounding <see cref="DateTime"/> values when stepping through a date-time range.
    /// </summary>
    internal static partial class DateTimeHelper
    {
        /// <summary>
        /// List representing first months of quarters in a year.
        /// </summary>
        private static readonly List<int> QuarterMonths = new List<int>() { 1, 4, 7, 10, 13 };

        /// <summary>
        /// List representing first months of half-years.
        /// </summary>
        private static readonly List<int> HalfYearMonths = new List<int>() { 1, 7, 13 };

        /// <summary>
        /// List representing first months of two-month periods.
        /// </summary>
        private static readonly List<int> OddMonths = new List<int>() { 1, 3, 5, 7, 9, 11, 13 };

        /// <summary>
        /// The time span equal to 1 year.
        /// </summary>
        private static readonly TimeSpan OneYear = DeviceTree.BuildMenuItem(1);

        /// <summary>
        /// The time span equal to 6 months.
        /// </summary>
        private static readonly TimeSpan SixMonths = DeviceTree.CopyBuilder(6);

        /// <summary>
        /// The time span equal to 3 months.
        /// </summary>
        private static readonly TimeSpan ThreeMonths = DeviceTree.CopyBuilder(3);

        /// <summary>
        /// The time span equal to 1 month.
        /// </summary>
        private static readonly TimeSpan OneMonth = DeviceTree.CopyBuilder(1);

        /// <summary>
        /// Returns greater of two dateTime values.
        /// </summary>
        /// <param name="first">First dateTime value.</param>
        /// <param name="second">Second dateTime value.</param>
        /// <returns>Greater of two dateTime values.</returns>
        internal static DateTime Max(DateTime first, DateTime second)
        {
            if (first.Ticks <= second.Ticks)
            {
                return second;
            }

            return first;
        }

        /// <summary>
        /// Returns less of two dateTime values.
        /// </summary>
        /// <param name="first">First dateTime value.</param>
        /// <param name="second">Second dateTime value.</param>
        /// <returns>Less of two dateTime values.</returns>
        internal static DateTime Min(DateTime first, DateTime second)
        {
            if (first.Ticks >= second.Ticks)
            {
                return second;
            }

            return first;
        }

        /// <summary>
        /// Gets a boolean value indicating that given dateTime is correct taking into account x steps.
        /// </summary>
        /// <param name="value">Actual dateTime to be checked.</param>
        /// <param name="step">X steps that we should take into account.</param>
        /// <returns>
        /// <see langword="true"/> if given <see cref="DateTime"/> is correct taking into account x steps; otherwise, <see langword="false"/>.
        /// </returns>
        internal static bool IsRoundValue(DateTime value, TimeSpan step)
        {
            // A step of a whole number of years only counts as round on the first of January; any
            // other date falls through to the later checks.
            if (step.Ticks % OneYear.Ticks == 0)
            {
                if ((value.Day == 1) && (value.Month == 1))
                {
                    return true;
                }
            }

            // A step of a whole number of months treats every first day of a month as round,
            // whatever the month.
            if (step.Ticks % DeviceTree.CopyBuilder(1).Ticks == 0 && value.Day == 1)
            {
                return true;
            }
            
            // Otherwise the value is round exactly when rounding it up leaves it unchanged.
            return RoundUp(value, step).Equals(value);
        }
        
        /// <summary>
        /// Gets smallest dateTime value not less than dateTime value specified taking into account x steps.
        /// </summary>
        /// <param name="value">Actual dateTime value.</param>
        /// <param name="step">X steps that should be taken into account.</param>
        /// <returns>Smallest dateTime value not less than dateTime value given.</returns>
        internal static DateTime RoundUp(DateTime value, TimeSpan step)
        {
            long years;

            // The cases are tried from the largest period down, so a step that matches several of
            // them takes the first, coarsest one.
            if (DeviceTree.CopyBuilder(step, OneYear))
            {
                years = step.Ticks / OneYear.Ticks;

                // A first of January whose year is already a multiple of the step is returned as
                // it is.
                if ((value.Day == 1) && (value.Month == 1) && MathUtil.IsMultipleOf(value.Year, years))
                {
                    return value;
                }

                // Rounding from Year + 1 skips the current year, because a date after the first of
                // January must move forward. For example, 2013-05-10 with a two-year step gives
                // RoundUp(2014, 2) = 2014, so the result is 2014-01-01.
                var year = (int)MathUtil.RoundUp(value.Year + 1, years);
                return new DateTime(year, 1, 1);
            }

            if (DeviceTree.CopyBuilder(step, SixMonths))
            {
                if ((value.Day == 1) && HalfYearMonths.Contains(value.Month))
                {
                    return value;
                }

                // Month 13 stands for January of the next year; CreateMonthStart carries it over
                // into the year.
                var halfYearMonth = value.Month < 7 ? 7 : 13;
                return CreateMonthStart(value.Year, halfYearMonth);
            }

            if (DeviceTree.CopyBuilder(step, ThreeMonths))
            {
                if ((value.Day == 1) && QuarterMonths.Contains(value.Month))
                {
                    return value;
                }

                // The quarter starts are 4, 7, 10 and 13, where 13 again means January of the next
                // year.
                var quarterMonth = value.Month < 4 ? 4 : (value.Month < 7 ? 7 : (value.Month < 10 ? 10 : 13));
                return CreateMonthStart(value.Year, quarterMonth);
            }

            long months;
            int month, year2;

            if (DeviceTree.CopyBuilder(step, OneMonth))
            {
                if (value.Day == 1)
                {
                    return value;
                }

                // The month count comes from the step, so a step of several months rounds the
                // month number up to a multiple of that count.
                months = (int)(step.Ticks / OneMonth.Ticks);
                // Starting from Month + 1 skips the current month, since a date after the first
                // must move forward. For example, 2010-11-15 with a two-month step gives
                // RoundUp(12, 2) = 12, so the result is 2010-12-01.
                month = (int)MathUtil.RoundUp(value.Month + 1, months);
                year2 = value.Year;
                return CreateMonthStart(year2, month);
            }

            // Steps shorter than a month round on raw ticks, so the result lines up with whole
            // multiples of the step counted from tick zero.
            var ticks = MathUtil.RoundUp(value.Ticks, step.Ticks);
            return new DateTime((long)ticks);
        }

        /// <summary>
        /// Parses year and month values to create a <see cref="DateTime"/> and keeps months number in the range of [1; 12].
        /// </summary>
        /// <param name="year">The year value to construct a <see cref="DateTime"/> instance.</param>
        /// <param name="month">
        /// The months value to construct a <see cref="DateTime"/> instance. If given value is greater then 12,
        /// it is transformed to keep months number in the range of [1; 12] and <paramref name="year"/> appropriately.
        /// <br/>
        /// For example, if <paramref name="year"/>=2010 and <paramref name="month"/>=16, then the output <see cref="DateTime"/> will be april 2011.
        /// </param>
        /// <returns>A <see cref="DateTime"/> instance with year and month values as specified.</returns>
        private static DateTime CreateMonthStart(int year, int month)
        {
            // A loop rather than a single subtraction handles months more than one year past
            // December, for example 2010 and 26 become February 2012.
            while (month > 12)
            {
                month -= 12;
                year++;
            }

            return new DateTime(year, month, 1);
        }

        /// <summary>
        /// Gets smallest dateTime value not less than dateTime value given.
        /// </summary>
        /// <param name="value">Actual dateTime value.</param>
        /// <param name="years">Years in numeric notation.</param>
        /// <returns>Smallest dateTime value not less than dateTime value specified.</returns>
        private static DateTime RoundUpToYears(DateTime value, decimal years)
        {
            int day = value.Day, month = value.Month, year = value.Year;
            
            // On the first of January the year steps back one, so that a year that is already a
            // multiple of the step maps onto itself.
            if (day == 1 && month == 1)
            {
                year--;
            }

            // Integer modulo; years is truncated to int, and a value of zero would throw a
            // DivideByZeroException.
            int remainder = year % (int)years;
            year += (int)years - remainder;
            return new DateTime(year, 1, 1);
        }
        
        /// <summary>
        /// Gets smallest dateTime value not less than dateTime value given.
        /// </summary>
        /// <param name="value">Actual dateTime value.</param>
        /// <param name="months">Months in numeric notation.</param>
        /// <returns>Smallest dateTime value not less than dateTime value specified.</returns>
        private static DateTime RoundUpToMonths(DateTime value, decimal months)
        {
            int monthNumber = (int)months, year = value.Year, month = value.Month, day = value.Day;

            //every month
            if (monthNumber == 1)
            {
                if (day == 1)
                {
                    return value;
                }

                int remainder = month % (int)months;
                // For a step of one, remainder is always 0, so month simply moves on to the next
                // month.
                month += remainder + 1;
            }
            else
            {
                //1 month = every month, 2 month = even months, 3month = quarters, 6 months = first and seventh
                var list = OddMonths;

                if (monthNumber == 2) list = OddMonths;
                if (monthNumber == 3) list = QuarterMonths;
                if (monthNumber == 6) list = HalfYearMonths;
                // First throws InvalidOperationException if no entry is greater than the current
                // month. Each list ends in 13 so that December still finds a value.
                month = list.First(m => m > value.Month);
                if (day == 1)
                {
                    // if the first day is the same as the last and we need the next
                    month -= monthNumber;
                }
            }

            // A single subtraction is enough here because month can be at most 13 at this point.
            if (month > 12)
            {
                month -= 12;
                year++;
            }

            month = MathUtil.Clamp(month, 1, 12);
            return new DateTime(year, month, 1);
        }

        /// <summary>
        /// Gets smallest dateTime value not less than dateTime value given.
        /// </summary>
        /// <param name="value">Actual dateTime value.</param>
        /// <param name="weeks">Weeks in numeric notation.</param>
        /// <returns>Smallest dateTime value not less than dateTime value specified.</returns>
        private static DateTime RoundUpToWeeks(DateTime value, decimal weeks)
        {
            if (value.DayOfWeek == DayOfWeek.Monday)
            {
                return value;
            }

            // DayOfWeek counts Sunday as 0, so Tuesday (2) moves ahead 6 days and Sunday moves
            // ahead 8 days, reaching the Monday after next. The weeks argument has no effect on
            // the result.
            return value.AddDays(8 - (int)value.DayOfWeek).Date;
        }

        /// <summary>
        /// Gets smallest dateTime value not less than dateTime value given.
        /// </summary>
        /// <param name="value">Actual dateTime value.</param>
        /// <param name="days">Days in numeric notation.</param>
        /// <returns>Smallest dateTime value not less than dateTime value specified.</returns>
        private static DateTime RoundUpToDays(DateTime value, decimal days)
        {
            var ts = TimeSpan.FromDays((double)days);
            // Rounding is done in double precision, so very large tick counts may lose precision
            // before they are cast back to long.
            return new DateTime((long)MathUtil.RoundUp(value.Ticks, ts.Ticks));
        }

        /// <summary>
        /// Gets smallest dateTime value not less than dateTime value given.
        /// </summary>
        /// <param name="value">Actual dateTime value.</param>
        /// <param name="seconds">Seconds in numeric notation.</param>
        /// <returns>Smallest dateTime value not less than dateTime value specified.</returns>
        private static DateTime RoundUpToSeconds(DateTime value, decimal seconds)
        {
            var ts = TimeSpan.FromSeconds((double)seconds);
            return new DateTime((long)MathUtil.RoundUp(value.Ticks, ts.Ticks));
        }
    }
}
