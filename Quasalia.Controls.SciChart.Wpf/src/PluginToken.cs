/*
 * Float-y counterpart of the double-y resampler, with the same gate and mode dispatch. Its
 * unresampled result and its Auto fallback are LineTree series, which copy y into doubles, and the
 * Auto fallback builds from the original x column rather than the converted list. Its fixed-bucket
 * min/max routine keeps float extremes, reads every value by index without pinning, and emits the
 * results as doubles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quasalia.Controls.SciChart.Common.Extensions;
using Quasalia.Controls.SciChart.Model.DataSeries;
using Quasalia.Controls.SciChart.Numerics;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal partial class PluginToken<firstFont> : DatabaseStream where firstFont : System.IComparable
    {
        public sealed override IPointSeries Execute(ResamplingMode resamplingMode, IndexRange pointRange, int viewportWidth,
            bool isFifo, bool isCategoryAxis, IList xColumn, IList yColumn, bool? dataIsSorted, bool? dataIsEvenlySpaced,
            bool? dataIsDisplayedAs2d, IRange visibleXRange)
        {
            // Below the resampling threshold, the range is copied as is through LineTree.
            if (!DatabaseStream.CopyBuilder(resamplingMode, pointRange, viewportWidth))
                return new LineTree<firstFont>(pointRange, (IList<firstFont>)xColumn, (IList<float>)yColumn, isFifo, isCategoryAxis);

            // x is converted to a double list once and shared by every resampling mode.
            IList<double> xList = LineSite.CopyBuilder<firstFont>((IList<firstFont>)xColumn);
            switch (resamplingMode)
            {
                case ResamplingMode.Cluster2D:
                    {
                        return DatabaseStream.CopyBuilder(xList, (IList<float>)yColumn, pointRange, viewportWidth, isCategoryAxis);
                    }

                case ResamplingMode.MinMaxWithUnevenSpacing:
                    return DatabaseStream.CopyBuilder(xList, (IList<float>)yColumn, pointRange, viewportWidth, isCategoryAxis, visibleXRange);

                case ResamplingMode.MinMax:
                case ResamplingMode.Nyquist:
                    return this.CopyBuilder(xList, (IList<float>)yColumn, pointRange, viewportWidth, isCategoryAxis);

                case ResamplingMode.Max:
                    return JoinControl(xList, (IList<float>)yColumn, pointRange, viewportWidth, isCategoryAxis);

                case ResamplingMode.Min:
                    return BuildMenuItem(xList, (IList<float>)yColumn, pointRange, viewportWidth, isCategoryAxis);

                case ResamplingMode.Mid:
                    return ShowOptions(xList, (IList<float>)yColumn, pointRange, viewportWidth, isCategoryAxis);

                case ResamplingMode.Auto:
                    {
                        // The checks run from 2D display, to even spacing or a category axis, to
                        // sorted data; the first match decides the routine.
                        if (dataIsDisplayedAs2d == true)
                        {
                            return
                                DatabaseStream.CopyBuilder(xList, (IList<float>)yColumn, pointRange, viewportWidth, isCategoryAxis);
                        }

                        if (dataIsEvenlySpaced == true || isCategoryAxis)
                        {
                            return CopyBuilder(xList, (IList<float>)yColumn, pointRange, viewportWidth, isCategoryAxis);
                        }

                        if (dataIsSorted == true)
                        {
                            return
                                DatabaseStream.CopyBuilder(xList, (IList<float>)yColumn, pointRange, viewportWidth, isCategoryAxis, visibleXRange);
                        }

                        // With no usable flag, the full range is kept.
                        return new LineTree<firstFont>(pointRange, (IList<firstFont>)xColumn, (IList<float>)yColumn, isFifo, isCategoryAxis);
                    }

                default:
                    {
                        // Unhandled modes throw, with the mode formatted into the message.
                        throw new Exception(string.Format(PageScope.CopyBuilder(14902), resamplingMode));
                    }
            }
        }

        /// <summary>
        /// Fixed-count bucket min/max, as in the double version; bucketSize is pointCount / (2 *
        /// viewportWidth) and is at least 2 when reached from Execute. With 5001 points and
        /// viewportWidth 500, the size is 5 and the capacity is 2 * 5001 / 5 = 2000. The remainder
        /// 1 leaves 1000 full buckets, with the last point forming a short bucket.
        /// </summary>
        private IPointSeries CopyBuilder(IList<double> xValues, IList<float> yValues, IndexRange pointRange, int viewportWidth, bool isCategoryAxis)
        {
            int maxIndex = pointRange.Max;
            int minIndex = pointRange.Min;
            int pointCount = maxIndex - minIndex + 1;
            int bucketSize = pointCount / (2 * viewportWidth);
            Point2DSeries result = new Point2DSeries(2 * pointCount / bucketSize);

            // The float extremes start at the opposite limits. float.MinValue is the most negative
            // float, so any real value replaces it.
            float yMin = float.MaxValue;
            float yMax = float.MinValue;
            int index = minIndex;
            int remaining = bucketSize;
            int lastBucketEnd = maxIndex - pointCount % bucketSize;

            SymbolLoader<double> xSite = isCategoryAxis ? null : xValues.CopyBuilder(false);
            SymbolLoader<float> ySite = yValues.CopyBuilder(true);
            ServerFactory<double> xOut = result.JoinControl;
            ServerFactory<double> yOut = result.BuildMenuItem;

            for (; index <= lastBucketEnd; index++)
            {
                float y = ySite[index];
                if (!(yMin < y)) yMin = y;
                if (!(yMax > y)) yMax = y;
                if (--remaining == 0)
                {
                    // Each full bucket lands at the x of its last point. That x is the index on a
                    // category axis, and otherwise comes from the unwrapped or the plain x list.
                    double x = isCategoryAxis ? index : xSite != null ? xSite[index] : xValues[index];
                    xOut.Add(x);
                    xOut.Add(x);
                    yOut.Add(yMin);
                    yOut.Add(yMax);
                    yMin = float.MaxValue;
                    yMax = float.MinValue;
                    remaining = bucketSize;
                }
            }

            // Points after lastBucketEnd form a short bucket placed at the x of maxIndex.
            if (maxIndex != lastBucketEnd)
            {
                for (; index <= maxIndex; index++)
                {
                    float y = ySite[index];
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
