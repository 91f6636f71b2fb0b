/*
 * Computes major and minor tick values and coordinates for a category axis over dates, where
 * positions are indices rather than continuous time. CopyBuilder picks a major step from
 * CandidateDeltas and a minor step two entries earlier, and falls back to ProcessSerializer when
 * no candidate fits or the match sits too early in the list. DateTimeTickProvider produces the
 * major values, TickCalculationContext maps them through the calculator, and
 * CalculateMinorTickIndices spaces minor ticks evenly in index space.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quasalia.Controls.SciChart.Numerics.CoordinateCalculators;
using Quasalia.Controls.SciChart.Numerics.TickCoordinateProviders;
using Quasalia.Controls.SciChart.Visuals.Axes;

namespace Quasalia.Controls.SciChart.Wpf
{

    internal class SelectionStack
    {
        /// <summary>
        /// FirstOrDefault takes the first entry that fits, so list order decides the chosen major
        /// step. The minor step is read two positions earlier in this same list.
        /// </summary>
        private static readonly IList<TimeSpan> CandidateDeltas = new TimeSpan[]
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
                                                DeviceTree.BuildMenuItem(10),
                                            };

        /// <summary>
        /// Bundles the range, calculator and tick limit so its methods can be passed straight to
        /// FirstOrDefault and Select.
        /// </summary>
        private sealed class TickCalculationContext
        {
            public TimeSpan Range;
            public ICategoryCoordinateCalculator Calculator;
            public int MaxAutoTicks;

            public bool FitsRange(TimeSpan delta)
            {
                // For example, with MaxAutoTicks 10 and a 30-day range, 1 day gives 10 days and 2
                // days gives 20, so neither fits. 7 days gives 70 days and is chosen. The test is
                // strict, so a 20-day range rejects 2 days.
                return new TimeSpan(delta.Ticks * MaxAutoTicks) > this.Range;
            }

            public int ToIndex(double value)
            {
                return Calculator.TransformDataToIndex(PackageContext.bnv(value));
            }

            public float ToCoordinate(double value)
            {
                return (float)Calculator.GetCoordinate(Calculator.TransformDataToIndex(PackageContext.bnv(value)));
            }

            public double ToData(int index)
            {
                return BuilderSettings.ToDouble(Calculator.TransformIndexToData(index));
            }

            public float IndexToCoordinate(int index)
            {
                return (float)Calculator.GetCoordinate(index);
            }
        }

        internal static TickCoordinates CopyBuilder(IndexRange indexRange, DateRange visibleRange, ICategoryCoordinateCalculator calculator, int minorsPerMajor, int maxAutoTicks)
        {
            var context = new TickCalculationContext();
            context.Calculator = calculator;
            context.MaxAutoTicks = maxAutoTicks;
            var range = visibleRange.Max - visibleRange.Min;
            context.Range = new TimeSpan(range.Ticks);
            // When no candidate fits, FirstOrDefault returns TimeSpan.Zero, which the next test
            // detects.
            var maximumTimeSpan = CandidateDeltas.FirstOrDefault(context.FitsRange);
            TimeSpanDelta spanDelta;
            if (maximumTimeSpan.Equals(TimeSpan.Zero))
            {
                // Deal with ranges larger than the largest candidate delta allows
                var minorDelta =
                        new ProcessSerializer(0d, (double)range.Ticks / (double)DeviceTree.BuildMenuItem(1).Ticks,
                                              minorsPerMajor, (uint)context.MaxAutoTicks).CopyBuilder;
                // The range here is measured in units of DeviceTree.BuildMenuItem(1). The
                // resulting deltas are cast to int, dropping any fraction, and scaled back through
                // the same call.
                spanDelta = new TimeSpanDelta(DeviceTree.BuildMenuItem((int)minorDelta.MinorDelta),
                                              DeviceTree.BuildMenuItem((int)minorDelta.MajorDelta));
            }
            else
            {
                // Use the candidate two steps below the major delta as the minor delta
                var nextDeltaIndex = CandidateDeltas.IndexOf(maximumTimeSpan) - 2;
                // The index is negative when the match is one of the first two entries. For a
                // 7-day major step, the minor step is 1 day.
                if (nextDeltaIndex >= 0)
                {
                    var nextMinorDelta = CandidateDeltas[nextDeltaIndex];
                    spanDelta = new TimeSpanDelta(nextMinorDelta, maximumTimeSpan);
                }
                else
                {
                    // This ProcessSerializer call works directly on raw tick counts, so its deltas
                    // convert straight back with TimeSpan.FromTicks.
                    var delta = new ProcessSerializer(0d, range.Ticks, minorsPerMajor, (uint)context.MaxAutoTicks).CopyBuilder;
                    spanDelta = new TimeSpanDelta(TimeSpan.FromTicks((long)delta.MinorDelta), TimeSpan.FromTicks((long)delta.MajorDelta));
                }
            }

            var tickProvider = new DateTimeTickProvider();

            var scope = new NetworkScope
            {
                VisibleRange = visibleRange,
                MajorDelta = spanDelta.MajorDelta,
                MinorDelta = spanDelta.MinorDelta
            };

            ////// create major ticks
            var values = BuilderSettings.ToDouble<IComparable>(tickProvider.GetMajorTicks(scope));
            // Major coordinates are computed through ToIndex, so each major tick lands on a
            // category index position.
            var indices = values.Select(context.ToIndex).ToArray();
            var tickCoordsMajor = values.Select(context.ToCoordinate).ToArray();

            ////// create minor ticks
            var minorIndices = CalculateMinorTickIndices(indexRange, indices, minorsPerMajor);
            // Minor ticks go the other way, from index to data value and to coordinate.
            var minorValuesCounted = minorIndices.Select(context.ToData).ToArray();
            var tickCoordsMinor = minorIndices.Select(context.IndexToCoordinate).ToArray();

            var tickCoordinates = new TickCoordinates(minorValuesCounted, values, tickCoordsMinor, tickCoordsMajor);
            return tickCoordinates;
        }

        /// <summary>
        /// The step is the average gap between consecutive major indices divided by minorsPerMajor,
        /// rounded up and at least 1. Minor ticks then fall on multiples of that step inside
        /// indexRange.
        /// </summary>
        private static int[] CalculateMinorTickIndices(IndexRange indexRange, int[] majorIndices, int minorsPerMajor)
        {
            var indices = new List<int>();

            // calculate approximate division in data wave between two ticks 
            var numDeltas = 0;
            var numCount = 0;
            var m = 1;
            while (m < majorIndices.Length)
            {
                // The gaps add up to the last major index minus the first.
                numDeltas += majorIndices[m] - majorIndices[m - 1];
                m++;
                numCount++;
            }

            // update delta to fit minor ticks between major ticks
            numDeltas = (int)Math.Ceiling((double)numDeltas / (numCount * minorsPerMajor));
            // A step of at least 1 keeps the loop below advancing.
            numDeltas = Math.Max(numDeltas, 1);

            // With Min 3 and step 2, cMod is 1, so ticks start at 4. When Min is already a
            // multiple of the step, cMod equals the step and Min itself is skipped.
            var cMod = numDeltas - indexRange.Min % numDeltas;
            var startIndex = indexRange.Min + cMod;
            var i = startIndex;
            // Max is inclusive, so a tick exactly on Max is kept.
            while (i <= indexRange.Max)
            {
                indices.Add(i);
                i += numDeltas;
            }

            return indices.ToArray();
        }
    }
}
