/*
 * Resamples columns whose y values are doubles and whose x values are any comparable type. Execute
 * first asks the base-class gate. Below the threshold it wraps the raw range in an XyPointSeries.
 * Otherwise it converts x to a double list once and dispatches on the mode. MinMax, Nyquist, and
 * Auto with evenly spaced or category data use the fixed-size bucket routine defined here.
 */
using System.Collections;
using System.Collections.Generic;
using Quasalia.Controls.SciChart.Common.Extensions;
using Quasalia.Controls.SciChart.Model.DataSeries;
using Quasalia.Controls.SciChart.Numerics;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal partial class DeviceEditor<firstFont> : DatabaseStream where firstFont : System.IComparable
    {
        public sealed override IPointSeries Execute(ResamplingMode resamplingMode, IndexRange pointRange, int viewportWidth,
            bool isFifo, bool isCategoryAxis, IList xColumn, IList yColumn, bool? dataIsSorted, bool? dataIsEvenlySpaced,
            bool? dataIsDisplayedAs2d, IRange visibleXRange)
        {
            // Ranges under the threshold are returned as raw points over the original x type.
            if (!DatabaseStream.CopyBuilder(resamplingMode, pointRange, viewportWidth))
                return new XyPointSeries<firstFont>(pointRange, (IList<firstFont>)xColumn, (IList<double>)yColumn, isFifo, isCategoryAxis);

            IList<double> xList = LineSite.CopyBuilder<firstFont>((IList<firstFont>)xColumn);
            switch (resamplingMode)
            {
                case ResamplingMode.Cluster2D:
                    {
                        return DatabaseStream.CopyBuilder(xList, (IList<double>)yColumn, pointRange, viewportWidth, isCategoryAxis);
                    }

                case ResamplingMode.MinMaxWithUnevenSpacing:
                    return DatabaseStream.CopyBuilder(xList, (IList<double>)yColumn, pointRange, viewportWidth, isCategoryAxis, visibleXRange);

                case ResamplingMode.MinMax:
                case ResamplingMode.Nyquist:
                    return CopyBuilder(xList, (IList<double>)yColumn, pointRange, viewportWidth, isCategoryAxis);

                case ResamplingMode.Max:
                    return JoinControl(xList, (IList<double>)yColumn, pointRange, viewportWidth, isCategoryAxis);

                case ResamplingMode.Min:
                    return BuildMenuItem(xList, (IList<double>)yColumn, pointRange, viewportWidth, isCategoryAxis);

                case ResamplingMode.Mid:
                    return ShowOptions(xList, (IList<double>)yColumn, pointRange, viewportWidth, isCategoryAxis);

                case ResamplingMode.Auto:
                    {
                        // The order of these checks sets priority: 2D display beats even spacing,
                        // and even spacing beats sortedness.
                        if (dataIsDisplayedAs2d == true)
                        {
                            return
                                DatabaseStream.CopyBuilder(xList, (IList<double>)yColumn, pointRange, viewportWidth, isCategoryAxis);
                        }

                        if (dataIsEvenlySpaced == true || isCategoryAxis)
                        {
                            return CopyBuilder(xList, (IList<double>)yColumn, pointRange, viewportWidth, isCategoryAxis);
                        }

                        if (dataIsSorted == true)
                        {
                            return
                                DatabaseStream.CopyBuilder(xList, (IList<double>)yColumn, pointRange, viewportWidth, isCategoryAxis, visibleXRange);
                        }


                        // No flag allows bucketing, so every point in the range is kept, over the
                        // converted x list.
                        return new XyPointSeries<double>(pointRange, xList, (IList<double>)yColumn, isFifo, isCategoryAxis);
                    }

                default:
                    {
                        // Any mode without a case here ends in an exception whose message includes
                        // the mode.
                        throw new System.Exception(string.Format(PageScope.CopyBuilder(14902), resamplingMode));
                    }
            }
        }

        /// <summary>
        /// Min/max over buckets of a fixed number of points, emitting each bucket's minimum and
        /// then its maximum at one x. bucketSize is pointCount / (2 * viewportWidth), and Execute
        /// only gets here when pointCount exceeds 4 * viewportWidth, so it is at least 2. Example:
        /// a range of 0 to 10002 is 10003 points. With viewportWidth 1000 the size is 5 and the
        /// capacity is 2 * 10003 / 5 = 4001. The remainder 3 sets lastBucketEnd to 9999, so indexes
        /// 0 to 9999 form 2000 full buckets and 10000 to 10002 form a short final one.
        /// </summary>
        private unsafe IPointSeries CopyBuilder(IList<double> xValues, IList<double> yValues, IndexRange pointRange, int viewportWidth, bool isCategoryAxis)
        {
            int maxIndex = pointRange.Max;
            int minIndex = pointRange.Min;
            int pointCount = maxIndex - minIndex + 1;
            int bucketSize = pointCount / (2 * viewportWidth);
            Point2DSeries result = new Point2DSeries(2 * pointCount / bucketSize);

            double yMin = double.MaxValue;
            double yMax = double.MinValue;
            int index = minIndex;
            // Counts down the points left in the current bucket; reaching zero flushes the bucket.
            int remaining = bucketSize;
            int lastBucketEnd = maxIndex - pointCount % bucketSize;

            // A category axis needs no x storage because the index is the x value.
            SymbolLoader<double> xSite = isCategoryAxis ? null : xValues.CopyBuilder(false);
            SymbolLoader<double> ySite = yValues.CopyBuilder(true);
            ServerFactory<double> xOut = result.JoinControl;
            ServerFactory<double> yOut = result.BuildMenuItem;
            lastBucketEnd = System.Math.Min(ySite.Count, lastBucketEnd);

            // With unwrapped x storage, both arrays are pinned and walked by pointer from
            // minIndex; otherwise values are read by index.
            if (xSite != null)
            {
                fixed (double* xStart = &xSite.JoinControl[minIndex])
                {
                    fixed (double* yStart = &ySite.JoinControl[minIndex])
                    {
                        double* xPtr = xStart;
                        double* yPtr = yStart;
                        for (; index <= lastBucketEnd; index++, xPtr++, yPtr++)
                        {
                            double y = *yPtr;
                            if (!(yMin < y)) yMin = y;
                            if (!(yMax > y)) yMax = y;
                            if (--remaining == 0)
                            {
                                // A full bucket is placed twice at the x of its last point, so its
                                // min and max form a vertical segment.
                                double x = *xPtr;
                                xOut.Add(x);
                                xOut.Add(x);
                                yOut.Add(yMin);
                                yOut.Add(yMax);
                                // The extremes reset to the opposite limits so the first value of
                                // the next bucket sets both.
                                yMin = double.MaxValue;
                                yMax = double.MinValue;
                                remaining = bucketSize;
                            }
                        }
                    }
                }
            }
            else
            {
                for (; index <= lastBucketEnd; index++)
                {
                    double y = ySite[index];
                    if (!(yMin < y)) yMin = y;
                    if (!(yMax > y)) yMax = y;
                    if (--remaining == 0)
                    {
                        double x = isCategoryAxis ? index : xValues[index];
                        xOut.Add(x);
                        xOut.Add(x);
                        yOut.Add(yMin);
                        yOut.Add(yMax);
                        yMin = double.MaxValue;
                        yMax = double.MinValue;
                        remaining = bucketSize;
                    }
                }
            }

            // When the point count is not a multiple of bucketSize, the short final bucket is
            // folded here and placed at the x of maxIndex.
            if (maxIndex != lastBucketEnd)
            {
                for (; index <= maxIndex; index++)
                {
                    double y = ySite[index];
                    if (y < yMin) yMin = y;
                    if (y > yMax) yMax = y;
                }
                double lastX = isCategoryAxis ? maxIndex : xSite != null ? xSite[maxIndex] : xValues[maxIndex];
                xOut.Add(lastX);
                xOut.Add(lastX);
                yOut.Add(yMin);
                yOut.Add(yMax);
            }
            return result;
        }
    }
}
