/*
 * Computes tick marks for a date axis whose points are placed by index. CommandLoader is a shared,
 * lazily created instance that turns values into DateTime tick counts. GroupSite.ViewReference
 * picks major and minor intervals from a fixed ladder of spans, or from ProcessSerializer when the ladder
 * gives no usable pair. It then asks a DateTimeTickProvider for major tick values and maps them to
 * indices and coordinates through the category calculator. Minor ticks are spaced evenly by index.
 * TickCalculationContext carries the calculator and limits that the LINQ projections need.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Quasalia.Controls.SciChart.Extensions;
using Quasalia.Controls.SciChart.Helpers;
using Quasalia.Controls.SciChart.Numerics;
using Quasalia.Controls.SciChart.Numerics.CoordinateCalculators;
using Quasalia.Controls.SciChart.Numerics.TickCoordinateProviders;
using Quasalia.Controls.SciChart.Rendering.Common;
using Quasalia.Controls.SciChart.Utility.Mouse;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class CommandLoader : XmlFileList
    {
        private static CommandLoader instance;

        protected CommandLoader()
        {
        }

        internal static CommandLoader HideDialog
        {
            // Created on the first read and reused after that.
            get { return instance ?? (instance = new CommandLoader()); }
        }

        protected override long ViewReference(IComparable value)
        {
            // Returns the Ticks of the value BuilderSettings.ToDateTime gives for the input.
            return BuilderSettings.ToDateTime(value).Ticks;
        }
    }
    internal class GroupSite
    {
        public GroupSite()
        {

        }

        /// <summary>
        /// Kept in ascending order, because the code takes the first entry large enough for the
        /// major interval and steps two entries back from it for the minor one.
        /// </summary>
        private static readonly IList<TimeSpan> tickIntervals = new[]
                                                            {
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
                                                                DeviceTree.BuildMenuItem(10)
                                                            };

        internal static TickCoordinates ViewReference(IndexRange indexRange, DateRange visibleRange, ICategoryCoordinateCalculator coordinateCalculator, int minorsPerMajor, int maxAutoTicks)
        {
            var context = new TickCalculationContext();
            context.CoordinateCalculator = coordinateCalculator;
            context.MaxAutoTicks = maxAutoTicks;

            var shownRange = visibleRange.Max - visibleRange.Min;
            context.VisibleSpan = new TimeSpan(shownRange.Ticks);
            // First interval that, repeated MaxAutoTicks times, exceeds the visible span, or
            // TimeSpan.Zero when none does. Example: a 30-day span with MaxAutoTicks 10 skips 1
            // day (10 days) and 2 days (20 days) and stops at 7 days (70 days > 30).
            var minTimeSpan = tickIntervals.FirstOrDefault(context.IsLargeEnough);
            TimeSpanDelta tickInterval;

            if (minTimeSpan.Equals(TimeSpan.Zero))
            {
                // Here the span is expressed in multiples of DeviceTree.BuildMenuItem(1) before
                // ProcessSerializer splits it.
                var intervalsOfSecondDelta = new ProcessSerializer(0, (double)shownRange.Ticks / DeviceTree.BuildMenuItem(1).Ticks, minorsPerMajor, (uint)context.MaxAutoTicks).AxisDelta;
                tickInterval = new TimeSpanDelta(DeviceTree.BuildMenuItem((int)intervalsOfSecondDelta.MinorDelta),
                                                                     DeviceTree.BuildMenuItem((int)intervalsOfSecondDelta.MajorDelta));
            }

            // Two entries back gives the minor interval, so 7 days pairs with 1 day. A match at
            // index 0 or 1, or no match (IndexOf gives −1), leaves a negative index and takes the
            // else branch.
            var minTickIntervalIdx = tickIntervals.IndexOf(minTimeSpan) - 2;
            if (minTickIntervalIdx >= 0)
            {
                var minTickInterval = tickIntervals[minTickIntervalIdx];
                tickInterval = new TimeSpanDelta(minTickInterval, minTimeSpan);
            }
            else
            {
                // ProcessSerializer works on the raw tick count of the span, and its deltas are turned
                // back into TimeSpans.
                var computedTicks = new ProcessSerializer(0, shownRange.Ticks, minorsPerMajor, (uint)context.MaxAutoTicks).AxisDelta;
                tickInterval = new TimeSpanDelta(TimeSpan.FromTicks((long)computedTicks.MinorDelta), TimeSpan.FromTicks((long)computedTicks.MajorDelta));
            }

            var tickProvider = new Quasalia.Controls.SciChart.Visuals.Axes.DateTimeTickProvider();
            var tickProviderSettings = new NetworkProvider { VisibleRange = visibleRange, MajorDelta = tickInterval.MajorDelta, MinorDelta = tickInterval.MinorDelta };
            // Major values are projected to indices and to coordinates in the same order, so the
            // arrays line up element by element.
            var majorTicksX = DirectorySet.ViewReference(tickProvider.GetMajorTicks(tickProviderSettings));
            var majorTicksIdx = majorTicksX.Select(context.DataValueToIndex).ToArray();
            var majorIdxToViewport = majorTicksX.Select(context.DataValueToCoordinate).ToArray();
            var visibleMinorIdx = GetMinorTickIndices(indexRange, majorTicksIdx, minorsPerMajor);
            var minorIdxToX = visibleMinorIdx.Select(context.IndexToDataValue).ToArray();
            var minorIdxToViewport = visibleMinorIdx.Select(context.IndexToCoordinate).ToArray();
            var ticks = new TickCoordinates(minorIdxToX, majorTicksX, minorIdxToViewport, majorIdxToViewport);
            return ticks;
        }

        /// <summary>
        /// The average index gap between consecutive major ticks, divided by minorsPerMajor and
        /// rounded up, gives a step of at least 1. The result is the indices on multiples of that
        /// step, starting after indexRange.Min and ending at Max. Example: majors at 0, 10, 20 with
        /// minorsPerMajor 5 give a step of 20 / (2 × 5) = 2. With Min 3 that yields 4, 6, 8 and so
        /// on; a Min already on a multiple is itself skipped.
        /// </summary>
        private static int[] GetMinorTickIndices(IndexRange indexRange, int[] majorTickIndices, int minorsPerMajor)
        {
            var resultGrowingList = new List<int>();
            var idxStep = 0;
            var stepsCount = 0;
            var curr = 1;
            while (curr < majorTickIndices.Length)
            {
                idxStep += majorTickIndices[curr] - majorTickIndices[curr - 1];
                curr++;
                stepsCount++;
            }

            idxStep = (int)Math.Ceiling((double)idxStep / (stepsCount * minorsPerMajor));
            idxStep = Math.Max(idxStep, 1);

            var first = idxStep - indexRange.Min % idxStep;
            var value = indexRange.Min + first;
            while (value <= indexRange.Max)
            {
                resultGrowingList.Add(value);
                value += idxStep;
            }

            return resultGrowingList.ToArray();
        }

        private sealed class TickCalculationContext
        {
            public TimeSpan VisibleSpan;
            public ICategoryCoordinateCalculator CoordinateCalculator;
            public int MaxAutoTicks;

            public TickCalculationContext()
            {
            }

            /// <summary>
            /// True when MaxAutoTicks copies of the interval cover strictly more than the visible
            /// span.
            /// </summary>
            public bool IsLargeEnough(TimeSpan interval)
            {
                var second = new TimeSpan(interval.Ticks * this.MaxAutoTicks);
                return second > this.VisibleSpan;
            }

            public int DataValueToIndex(double dataValue)
            {
                // The data value is passed through Component.bpj before the calculator maps it to
                // an index.
                return this.CoordinateCalculator.TransformDataToIndex(Component.bpj(dataValue));
            }

            public float DataValueToCoordinate(double dataValue)
            {
                // Goes through the index first, so a major tick sits on the coordinate of its data
                // point's index rather than on an interpolated position.
                return (float) this.CoordinateCalculator.GetCoordinate(
                    this.CoordinateCalculator.TransformDataToIndex(Component.bpj(dataValue)));
            }

            public double IndexToDataValue(int index)
            {
                return BuilderSettings.ToDouble(this.CoordinateCalculator.TransformIndexToData(index));
            }

            public float IndexToCoordinate(int index)
            {
                return (float) this.CoordinateCalculator.GetCoordinate(index);
            }
        }
    }
}
