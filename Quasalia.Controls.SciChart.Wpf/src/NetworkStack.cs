using System;
using System.Collections.Generic;
using System.Linq;
using Quasalia.Controls.SciChart.Numerics;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Provides a Delta calculator for Date values which always chooses a time-series
    /// such as seconds, minutes, hours, days, months, years
    /// </summary>
    internal abstract class TimeSpanDeltaCalculatorBase : IDateDeltaCalculator, IDeltaCalculator
    {
        /// <summary> Choose the number of ticks based around this sort of number when calculating tickSpacing. </summary>
        private const uint DefaultMaxTicks = 8u;

        /// <summary>
        /// Fixed list of TimeSpan values to chose from when calculating ticks
        /// </summary>
        private readonly IList<TimeSpan> validSteps = new[]
                                                      {
                                                          TimeSpan.FromSeconds(1),
                                                          TimeSpan.FromSeconds(2),
                                                          TimeSpan.FromSeconds(5),
                                                          TimeSpan.FromSeconds(10),
                                                          TimeSpan.FromSeconds(30),

                                                          TimeSpan.FromMinutes(1),
                                                          TimeSpan.FromMinutes(2),
                                                          TimeSpan.FromMinutes(5),
                                                          TimeSpan.FromMinutes(10),
                                                          TimeSpan.FromMinutes(30),

                                                          TimeSpan.FromHours(1),
                                                          TimeSpan.FromHours(2),
                                                          TimeSpan.FromHours(4),

                                                          TimeSpan.FromDays(1),
                                                          TimeSpan.FromDays(2),
                                                          TimeSpan.FromDays(7),
                                                          TimeSpan.FromDays(14),
                                                          DeviceTree.CopyBuilder(1),
                                                          DeviceTree.CopyBuilder(3),
                                                          DeviceTree.CopyBuilder(6),
                                                          DeviceTree.BuildMenuItem(1),
                                                          DeviceTree.BuildMenuItem(2),
                                                          DeviceTree.BuildMenuItem(5),
                                                          DeviceTree.BuildMenuItem(10),
                                                      };

        /// <summary>
        /// Abstract method definition to convert the IComparable into a long number of ticks
        /// </summary>
        protected abstract long ToTicks(IComparable value);

        /// <summary>
        /// Protected constructor, used by derived calculators
        /// </summary>
        protected TimeSpanDeltaCalculatorBase()
        {
        }

        /// <summary>
        /// Gets the AxisDelta - where the Delta is calculated between two datavalues passed in
        /// </summary>
        /// <param name="min">Should be a DateTime or TimeSpan. The lower bound of the <see cref="IRange"/>.</param>
        /// <param name="max">Should be a DateTime or TimeSpan. The upper bound of the <see cref="IRange"/>.</param>
        /// <param name="minorsPerMajor">The number of minors to divide the interval between max and min into</param>
        /// <param name="maxTicks">Number of ticks you want if this is a date axis, otherwise default.</param>
        /// <returns>
        /// An <see cref="TimeSpanDelta"/> representing the difference between max and min values
        /// </returns>
        public TimeSpanDelta GetDeltaFromRange(IComparable min, IComparable max, int minorsPerMajor, uint maxTicks = DefaultMaxTicks)
        {
            // Both ends are converted to raw ticks by the derived class, so DateTime and TimeSpan
            // ranges share one calculation.
            return CalculateDelta(ToTicks(min), ToTicks(max), minorsPerMajor, maxTicks);
        }

        /// <summary>
        /// Internal method passed all the Date types as long that calculate the AxisDelta between them, also passed in the number of minorsPerMajor.
        /// </summary>
        private TimeSpanDelta CalculateDelta(long min, long max, int minorsPerMajor, uint maxTicks)
        {
            TimeSpanDelta result;

            // if input min and max are equal, return zero delta
            if (min >= max)
            {
                // An empty or inverted range yields a zero delta rather than an error or a
                // negative step.
                return new TimeSpanDelta(TimeSpan.Zero, TimeSpan.Zero);
            }

            var state = new StepSearch();
            // calculate approx tick step in ticks;
            var rawStep = max - min;
            // The search uses the whole range, and a step qualifies when step × MaxTicks exceeds
            // it, so roughly MaxTicks major ticks at most. For a 1 hour range with 8 ticks, 10
            // minutes is too small (80 min passes, 5 min gives 40 min, fails), so 10 minutes is
            // the first fit.
            state.Range = new TimeSpan(rawStep);
            state.MaxTicks = maxTicks;

            // find first element from the valid array that is greater or equal to the calculated value
            var exactStep = validSteps.FirstOrDefault(state.IsLargeEnough);

            // FirstOrDefault returns default(TimeSpan), which is zero, when no step in the list is
            // large enough, which is how the past-the-end case is detected.
            if (exactStep.Equals(TimeSpan.Zero))
            {
                // step bigger than one year, fall back on year ticks
                var rawStepYears = rawStep / DeviceTree.BuildMenuItem(1).Ticks;
                // The range is expressed in whole years, truncated, and ticks are worked out on
                // that year count instead of from the fixed list.
                result = CalculateDeltaFromExtent(0, rawStepYears, minorsPerMajor, state.MaxTicks, true);
            }
            else
            {
                // The list is in ascending order, so the first step that fits is the smallest one
                // that keeps the tick count within MaxTicks.
                result = CalculateDelta(exactStep, rawStep, minorsPerMajor, state.MaxTicks);
            }
            return result;
        }

        /// <summary>
        /// We can't tick divide any more, so ticks are calculated from the extent of the range, in years when <paramref name="inYears"/> is true
        /// since timespan doesn't understand calendar arithmetic
        /// </summary>
        private TimeSpanDelta CalculateDeltaFromExtent(long min, long max, int minorsPerMajor, uint maxTicks, bool inYears)
        {
            // Get the extent of the ticks enclosed within min-max
            var extent = new DeploymentOptions(min, max, minorsPerMajor, maxTicks);

            // Extent values are years when inYears is true and raw ticks otherwise, so the same
            // tuple produces both kinds of delta.
            var first = inYears ? DeviceTree.BuildMenuItem((int)extent.t_.Item1) : TimeSpan.FromTicks(extent.t_.Item1);
            var last = inYears ? DeviceTree.BuildMenuItem((int)extent.t_.Item2) : TimeSpan.FromTicks(extent.t_.Item2);
            return new TimeSpanDelta(first, last);
        }

        /// <summary>
        /// Calculates the delta from the chosen step, using an element of the step list two positions earlier as the minor delta
        /// </summary>
        private TimeSpanDelta CalculateDelta(TimeSpan step, long rawStep, int minorsPerMajor, uint maxTicks)
        {
            TimeSpanDelta result;
            // Using the entry two places back gives the minor step, e.g. 10 minutes major with 2
            // minutes minor, or 1 day major with 2 hours minor.
            int earlierIndex = validSteps.IndexOf(step) - 2;
            if (earlierIndex >= 0)
            {
                var earlierElement = validSteps[earlierIndex];
                result = new TimeSpanDelta(earlierElement, step);
            }
            else
            {
                // For the first two steps (1 and 2 seconds) there is no entry two places back, so
                // the delta comes from the range extent in ticks instead.
                result = CalculateDeltaFromExtent(0, rawStep, minorsPerMajor, maxTicks, false);
            }
            return result;
        }

        IAxisDelta IDeltaCalculator.GetDeltaFromRange(IComparable min, IComparable max, int minorsPerMajor, uint maxTicks)
        {
            return GetDeltaFromRange(min, max, minorsPerMajor, maxTicks);
        }

        #region nested

        private sealed class StepSearch
        {
            public TimeSpan Range;
            public uint MaxTicks;

            #region Instance Methods

            public bool IsLargeEnough(TimeSpan step)
            {
                // Multiplying step ticks by MaxTicks can overflow for large steps and high tick
                // counts; the comparison is strictly greater, so an exact fit is rejected.
                return new TimeSpan(step.Ticks*MaxTicks) > Range;
            }

            #endregion
        }

        #endregion
    }

    /// <summary>
    /// Delta calculator for time values
    /// </summary>
    internal class TimeSpanDeltaCalculator : TimeSpanDeltaCalculatorBase
    {
        private static TimeSpanDeltaCalculator instance;

        protected TimeSpanDeltaCalculator()
        {
        }

        /// <summary>
        /// Gets the one and only instance of this class
        /// </summary>
        internal static TimeSpanDeltaCalculator Instance
        {
            // Lazily created without locking, so two threads may each create an instance; both
            // behave the same because the calculator holds no state.
            get { return instance ?? (instance = new TimeSpanDeltaCalculator()); }
        }

#region Instance Methods

        /// <summary>
        /// Converts the value into its number of ticks
        /// </summary>
        protected override long ToTicks(IComparable value)
        {
            // Values must convert to a TimeSpan; ticks are taken from that TimeSpan.
            return BuilderSettings.ToTimeSpan(value).Ticks;
        }

#endregion
    }
}
