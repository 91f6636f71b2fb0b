/*
 * Chooses a thinning strategy for series with comparable x values and float y values, and returns
 * the point series. Execute asks StreamManager whether resampling applies; if it does not, the raw
 * columns go to DeploymentDesigner, which copies the range without thinning. Otherwise x is
 * converted to doubles once while y stays float, and the mode selects a StreamManager helper or
 * the local ResampleMinMax. ResampleMinMax emits a min/max pair per fixed-size bucket and widens
 * each float to double only when writing it out.
 */
using Quasalia.Controls.SciChart.Numerics;
using Quasalia.Controls.SciChart.Model.DataSeries;
using Quasalia.Controls.SciChart.Common.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal partial class TemplateFactory<uriInstance> : StreamManager where uriInstance : IComparable
    {
        public TemplateFactory()
        {
        }

        public sealed override IPointSeries Execute(ResamplingMode resamplingMode, IndexRange pointRange, int viewportWidth, bool isFifo, bool isCategoryAxis, IList xColumn, IList yColumn, bool? dataIsSorted, bool? dataIsEvenlySpaced, bool? dataIsDisplayedAs2d, IRange visibleXRange)
        {
            // A false result skips resampling. The casts throw InvalidCastException unless the
            // columns are IList<uriInstance> and IList<float>.
            if (StreamManager.ViewReference(resamplingMode, pointRange, viewportWidth) == false)
            {
                return new DeploymentDesigner<uriInstance>(pointRange, (IList<uriInstance>)xColumn, (IList<float>)yColumn, isFifo, isCategoryAxis);
            }
            // x is converted once for all branches below, and y is kept as floats.
            IList<double> xList = LineSite.CopyBuilder<uriInstance>((IList<uriInstance>)xColumn);
            IList<float> yList = (IList<float>)yColumn;
            // Cluster2D and MinMaxWithUnevenSpacing use StreamManager's helpers, and only the
            // latter receives visibleXRange.
            if (resamplingMode == ResamplingMode.Cluster2D)
            {
                return StreamManager.ViewReference<double, float>(xList, yList, pointRange, viewportWidth, isCategoryAxis);
            }
            if (resamplingMode == ResamplingMode.MinMaxWithUnevenSpacing)
            {
                return StreamManager.ViewReference<double, float>(xList, yList, pointRange, viewportWidth, isCategoryAxis, visibleXRange);
            }
            // MinMax and Nyquist skip this block and reach the ResampleMinMax call at the end.
            if (resamplingMode != ResamplingMode.MinMax)
            {
                if (resamplingMode != ResamplingMode.Nyquist)
                {
                    if (resamplingMode == ResamplingMode.Max)
                    {
                        return SelectClient(xList, yList, pointRange, viewportWidth, isCategoryAxis);
                    }
                    if (resamplingMode == ResamplingMode.Min)
                    {
                        return SearchOptions(xList, yList, pointRange, viewportWidth, isCategoryAxis);
                    }
                    else
                    {
                        if (resamplingMode == ResamplingMode.Mid)
                        {
                            return HideDialog(xList, yList, pointRange, viewportWidth, isCategoryAxis);
                        }
                        // Auto counts each nullable flag only when it is true, so null acts as
                        // false.
                        if (resamplingMode == ResamplingMode.Auto)
                        {
                            if (dataIsDisplayedAs2d.GetValueOrDefault() && dataIsDisplayedAs2d.HasValue)
                            {
                                return StreamManager.ViewReference<double, float>(xList, yList, pointRange, viewportWidth, isCategoryAxis);
                            }
                            // Evenly spaced data or a category axis goes to ResampleMinMax.
                            // Otherwise sorted data uses the x-range-aware overload, and unsorted
                            // data is copied unthinned through DeploymentDesigner from the raw
                            // columns.
                            if (!(dataIsEvenlySpaced.GetValueOrDefault() && dataIsEvenlySpaced.HasValue) && !isCategoryAxis)
                            {
                                if (dataIsSorted.GetValueOrDefault() && dataIsSorted.HasValue)
                                {
                                    return StreamManager.ViewReference<double, float>(xList, yList, pointRange, viewportWidth, isCategoryAxis, visibleXRange);
                                }
                                return new DeploymentDesigner<uriInstance>(pointRange, (IList<uriInstance>)xColumn, (IList<float>)yColumn, isFifo, isCategoryAxis);
                            }
                            return this.ResampleMinMax(xList, yList, pointRange, viewportWidth, isCategoryAxis);
                        }
                        // Reached by any mode value not matched above.
                        throw new Exception(string.Format("Resampling Mode {0} has not been handled", resamplingMode));
                    }
                }
            }
            return this.ResampleMinMax(xList, yList, pointRange, viewportWidth, isCategoryAxis);
        }

        /// <summary>
        /// Buckets the range into groups of bucketSize points and appends each group's last x twice,
        /// paired with its float minimum and maximum widened to double. Example: Min 10, Max 1012
        /// and viewportWidth 100 give 1003 points, 5 per bucket and lastBucketEnd 1009, so indices 10 to
        /// 1009 form 200 full buckets and 1010 to 1012 a shorter 201st.
        /// </summary>
        private IPointSeries ResampleMinMax(IList<double> xList, IList<float> yList, IndexRange indexRange, int viewportWidth, bool isCategoryAxis)
        {
            int maxIndex = indexRange.Max;
            int minIndex = indexRange.Min;
            int pointCount = maxIndex - minIndex + 1;
            int bucketSize = pointCount / (2 * viewportWidth);
            Point2DSeries result = new Point2DSeries(2 * pointCount / bucketSize);
            // float.MaxValue sentinels ensure the first value of each bucket replaces both.
            float yMin = float.MaxValue;
            float yMax = float.MinValue;
            int index = minIndex;
            int remaining = bucketSize;
            // This is the last index of the final full bucket; subtracting pointCount % bucketSize trims the
            // remainder.
            int lastBucketEnd = maxIndex - pointCount % bucketSize;

            // No x loader is made on a category axis, where x is the index itself.
            SymbolLoader<double> xLoader = (!isCategoryAxis) ? EnumerableExtensions.ViewReference<double>(xList, false) : null;

            SymbolLoader<float> yLoader = EnumerableExtensions.ViewReference<float>(yList, true);
            ServerFactory<double> xBuffer = result.SelectClient;
            ServerFactory<double> yBuffer = result.SearchOptions;
            for (; index <= lastBucketEnd; index++)
            {
                float y = yLoader[index];
                // The negated tests also accept equal values and NaN, because comparisons with NaN
                // are false.
                if (!(yMin < y))
                {
                    yMin = y;
                }
                if (!(yMax > y))
                {
                    yMax = y;
                }
                // When the countdown reaches zero, the bucket is closed, emitted and reset.
                if (--remaining == 0)
                {
                    // x falls back to xList when no loader was returned for it.
                    double x = isCategoryAxis ? ((double)index) : ((xLoader != null) ? xLoader[index] : xList[index]);
                    xBuffer.Add(x);
                    xBuffer.Add(x);
                    yBuffer.Add((double)yMin);
                    yBuffer.Add((double)yMax);
                    yMin = float.MaxValue;
                    yMax = float.MinValue;
                    remaining = bucketSize;
                }
            }

            // Points left after the last full bucket are merged into one more pair.
            if (maxIndex != lastBucketEnd)
            {
                while (index <= maxIndex)
                {
                    float y = yLoader[index];
                    // Direct comparisons are used here, so NaN is ignored.
                    if (y < yMin)
                    {
                        yMin = y;
                    }
                    if (y > yMax)
                    {
                        yMax = y;
                    }
                    index++;
                }
                // The tail pair uses the x at the range's Max index, or Max itself on a category
                // axis.
                double lastX = isCategoryAxis ? ((double)maxIndex) : ((xLoader != null) ? xLoader[maxIndex] : xList[maxIndex]);
                xBuffer.Add(lastX);
                xBuffer.Add(lastX);
                yBuffer.Add((double)yMin);
                yBuffer.Add((double)yMax);
            }
            return result;
        }
    }
}
