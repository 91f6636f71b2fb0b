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
            int viewportWidth2 = viewportWidth;
            IndexRange indexRange = pointRange;
            // A false result skips resampling. The casts throw InvalidCastException unless the
            // columns are IList<uriInstance> and IList<float>.
            if (StreamManager.ViewReference(resamplingMode, indexRange, viewportWidth2) == false)
            {
                return new DeploymentDesigner<uriInstance>(indexRange, (IList<uriInstance>)xColumn, (IList<float>)yColumn, isFifo, isCategoryAxis);
            }
            // x is converted once for all branches below, and y is kept as floats.
            IList<double> xList = LineSite.CopyBuilder<uriInstance>((IList<uriInstance>)xColumn);
            IList<float> list = (IList<float>)yColumn;
            // Cluster2D and MinMaxWithUnevenSpacing use StreamManager's helpers, and only the
            // latter receives visibleXRange.
            if (resamplingMode == ResamplingMode.Cluster2D)
            {
                int viewportWidth3 = viewportWidth;
                IndexRange indexRange2 = pointRange;
                bool isCategoryAxis2 = isCategoryAxis;
                return StreamManager.ViewReference<double, float>(xList, list, indexRange2, viewportWidth3, isCategoryAxis2);
            }
            if (resamplingMode == ResamplingMode.MinMaxWithUnevenSpacing)
            {
                int viewportWidth4 = viewportWidth;
                IndexRange indexRange3 = pointRange;
                bool isCategoryAxis3 = isCategoryAxis;
                return StreamManager.ViewReference<double, float>(xList, list, indexRange3, viewportWidth4, isCategoryAxis3, visibleXRange);
            }
            // MinMax and Nyquist skip this block and reach the ResampleMinMax call at the end.
            if (resamplingMode != ResamplingMode.MinMax)
            {
                if (resamplingMode != ResamplingMode.Nyquist)
                {
                    if (resamplingMode == ResamplingMode.Max)
                    {
                        int viewportWidth5 = viewportWidth;
                        IndexRange indexRange4 = pointRange;
                        bool isCategoryAxis4 = isCategoryAxis;
                        return SelectClient(xList, list, indexRange4, viewportWidth5, isCategoryAxis4);
                    }
                    if (resamplingMode == ResamplingMode.Min)
                    {
                        int viewportWidth6 = viewportWidth;
                        IndexRange indexRange5 = pointRange;
                        bool isCategoryAxis5 = isCategoryAxis;
                        return SearchOptions(xList, list, indexRange5, viewportWidth6, isCategoryAxis5);
                    }
                    else
                    {
                        if (resamplingMode == ResamplingMode.Mid)
                        {
                            int viewportWidth7 = viewportWidth;
                            IndexRange indexRange6 = pointRange;
                            bool isCategoryAxis6 = isCategoryAxis;
                            return HideDialog(xList, list, indexRange6, viewportWidth7, isCategoryAxis6);
                        }
                        // Auto counts each nullable flag only when it is true, so null acts as
                        // false.
                        if (resamplingMode == ResamplingMode.Auto)
                        {
                            bool? nullable = dataIsDisplayedAs2d;
                            if (nullable.GetValueOrDefault() && nullable.HasValue)
                            {
                                int viewportWidth8 = viewportWidth2;
                                IndexRange indexRange7 = indexRange;
                                bool isCategoryAxis7 = isCategoryAxis;
                                return StreamManager.ViewReference<double, float>(xList, list, indexRange7, viewportWidth8, isCategoryAxis7);
                            }
                            bool? nullable2 = dataIsEvenlySpaced;
                            // Evenly spaced data or a category axis goes to ResampleMinMax.
                            // Otherwise sorted data uses the x-range-aware overload, and unsorted
                            // data is copied unthinned through DeploymentDesigner from the raw
                            // columns.
                            if (!(nullable2.GetValueOrDefault() && nullable2.HasValue) && !isCategoryAxis)
                            {
                                bool? nullable3 = dataIsSorted;
                                if (nullable3.GetValueOrDefault() && nullable3.HasValue)
                                {
                                    int viewportWidth9 = viewportWidth;
                                    IndexRange indexRange8 = pointRange;
                                    bool isCategoryAxis8 = isCategoryAxis;
                                    IRange visibleXRange2 = visibleXRange;
                                    return StreamManager.ViewReference<double, float>(xList, list, indexRange8, viewportWidth9, isCategoryAxis8, visibleXRange2);
                                }
                                IndexRange indexRange9 = pointRange;
                                bool isFifo2 = isFifo;
                                return new DeploymentDesigner<uriInstance>(indexRange9, (IList<uriInstance>)xColumn, (IList<float>)yColumn, isFifo2, isCategoryAxis);
                            }
                            int viewportWidth10 = viewportWidth;
                            IndexRange indexRange10 = pointRange;
                            bool isCategoryAxis9 = isCategoryAxis;
                            return this.ResampleMinMax(xList, list, indexRange10, viewportWidth10, isCategoryAxis9);
                        }
                        // Reached by any mode value not matched above.
                        throw new Exception(string.Format("Resampling Mode {0} has not been handled", resamplingMode));
                    }
                }
            }
            int viewportWidth11 = viewportWidth;
            IndexRange indexRange11 = pointRange;
            bool isCategoryAxis10 = isCategoryAxis;
            return this.ResampleMinMax(xList, list, indexRange11, viewportWidth11, isCategoryAxis10);
        }

        /// <summary>
        /// Buckets the range into groups of num5 points and appends each group's last x twice,
        /// paired with its float minimum and maximum widened to double. Example: Min 10, Max 1012
        /// and viewportWidth 100 give 1003 points, 5 per bucket and num10 1009, so indices 10 to
        /// 1009 form 200 full buckets and 1010 to 1012 a shorter 201st.
        /// </summary>
        private IPointSeries ResampleMinMax(IList<double> xList, IList<float> yList, IndexRange indexRange, int viewportWidth, bool isCategoryAxis)
        {
            int num = indexRange.Max;
            int num2 = indexRange.Min;
            int num3 = num - num2 + 1;
            int num4 = 2 * viewportWidth;
            int num5 = num3 / num4;
            int capacity = 2 * num3 / num5;
            Point2DSeries point2DSeries = new Point2DSeries(capacity);
            // float.MaxValue sentinels ensure the first value of each bucket replaces both.
            float num6 = 3.40282347E+38f;
            float num7 = -3.40282347E+38f;
            int num8 = num2;
            int num9 = num5;
            // This is the last index of the final full bucket; subtracting num3 % num5 trims the
            // remainder.
            int num10 = num - num3 % num5;

            // No x loader is made on a category axis, where x is the index itself.
            SymbolLoader<double> symbolLoader = (!isCategoryAxis) ? EnumerableExtensions.ViewReference<double>(xList, false) : null;

            SymbolLoader<float> symbolLoader2 = EnumerableExtensions.ViewReference<float>(yList, true);
            ServerFactory<double> xBuffer = point2DSeries.SelectClient;
            ServerFactory<double> yBuffer = point2DSeries.SearchOptions;
            for (; num8 <= num10; num8++)
            {
                float num11 = symbolLoader2[num8];
                // The negated tests also accept equal values and NaN, because comparisons with NaN
                // are false.
                if (!(num6 < num11))
                {
                    num6 = num11;
                }
                if (!(num7 > num11))
                {
                    num7 = num11;
                }
                // When the countdown reaches zero, the bucket is closed, emitted and reset.
                if (--num9 == 0)
                {
                    // x falls back to xList when no loader was returned for it.
                    double num13 = isCategoryAxis ? ((double)num8) : ((symbolLoader != null) ? symbolLoader[num8] : xList[num8]);
                    xBuffer.Add(num13);
                    xBuffer.Add(num13);
                    yBuffer.Add((double)num6);
                    yBuffer.Add((double)num7);
                    num6 = 3.40282347E+38f;
                    num7 = -3.40282347E+38f;
                    num9 = num5;
                }
            }

            // Points left after the last full bucket are merged into one more pair.
            if (num != num10)
            {
                while (num8 <= num)
                {
                    float num11 = symbolLoader2[num8];
                    // Direct comparisons are used here, so NaN is ignored.
                    if (num11 < num6)
                    {
                        num6 = num11;
                    }
                    if (num11 > num7)
                    {
                        num7 = num11;
                    }
                    num8++;
                }
                // The tail pair uses the x at the range's Max index, or Max itself on a category
                // axis.
                double num14 = isCategoryAxis ? ((double)num) : ((symbolLoader != null) ? symbolLoader[num] : xList[num]);
                xBuffer.Add(num14);
                xBuffer.Add(num14);
                yBuffer.Add((double)num6);
                yBuffer.Add((double)num7);
            }
            return point2DSeries;
        }
    }
}
