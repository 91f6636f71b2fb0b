/*
 * Picks a thinning strategy for a series whose x values are of a comparable type and whose y
 * values are doubles, and returns the resulting point series. Execute first asks StreamManager
 * whether resampling applies; if it does not, the requested index range is wrapped without
 * thinning. Otherwise x is converted once into a list of doubles, and the mode selects either one
 * of the shared StreamManager helpers or the local ResampleMinMax. ResampleMinMax walks the range
 * in fixed-size buckets and emits each bucket's minimum and maximum as two points at one x.
 * MinMax, Nyquist and the evenly spaced Auto case therefore all produce the same min/max pairs.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal partial class DockingPaneType<uriInstance> : StreamManager where uriInstance : System.IComparable
    {
        public DockingPaneType()
        {
        }

        public sealed override Quasalia.Controls.SciChart.Model.DataSeries.IPointSeries Execute(Quasalia.Controls.SciChart.Numerics.ResamplingMode resamplingMode, IndexRange pointRange, int viewportWidth, bool isFifo, bool isCategoryAxis, System.Collections.IList xColumn, System.Collections.IList yColumn, System.Nullable<bool> dataIsSorted, System.Nullable<bool> dataIsEvenlySpaced, System.Nullable<bool> dataIsDisplayedAs2d, IRange visibleXRange)
        {
            // When this check on mode, range and width returns false, the raw columns are wrapped
            // for the range without conversion and keep their original x type. The casts throw
            // InvalidCastException unless the columns are IList<uriInstance> and IList<double>.
            if (StreamManager.ViewReference(resamplingMode, pointRange, viewportWidth) == false)
            {
                return new GroupManager<uriInstance>(pointRange, (System.Collections.Generic.IList<uriInstance>)xColumn,(System.Collections.Generic.IList<double>)yColumn, isFifo, isCategoryAxis);
            }
            
            // x is converted once here, so every resampling branch below works on doubles.
            System.Collections.Generic.IList<double> xList = LineSite.CopyBuilder<uriInstance>((System.Collections.Generic.IList<uriInstance>)xColumn);
            System.Collections.Generic.IList<double> yList = (System.Collections.Generic.IList<double>)yColumn;
            // Cluster2D and MinMaxWithUnevenSpacing go to the two StreamManager overloads, and
            // only the second also receives visibleXRange.
            if (resamplingMode == Quasalia.Controls.SciChart.Numerics.ResamplingMode.Cluster2D)
            {
                return StreamManager.ViewReference<double,double>(xList, yList, pointRange, viewportWidth, isCategoryAxis);
            }
            if (resamplingMode == Quasalia.Controls.SciChart.Numerics.ResamplingMode.MinMaxWithUnevenSpacing)
            {
                return StreamManager.ViewReference<double,double>(xList, yList, pointRange, viewportWidth, isCategoryAxis, visibleXRange);
            }
            // MinMax and Nyquist skip this whole block and fall through to the ResampleMinMax call
            // at the end, so both modes give the same output here.
            if (resamplingMode != Quasalia.Controls.SciChart.Numerics.ResamplingMode.MinMax)
            {
                if (resamplingMode != Quasalia.Controls.SciChart.Numerics.ResamplingMode.Nyquist)
                {
                    if (resamplingMode == Quasalia.Controls.SciChart.Numerics.ResamplingMode.Max)
                    {
                        return SelectClient(xList, yList, pointRange, viewportWidth, isCategoryAxis);
                    }
                    if (resamplingMode == Quasalia.Controls.SciChart.Numerics.ResamplingMode.Min)
                    {
                        return SearchOptions(xList, yList, pointRange, viewportWidth, isCategoryAxis);
                    }
                    else
                    {
                        if (resamplingMode == Quasalia.Controls.SciChart.Numerics.ResamplingMode.Mid)
                        {
                            return HideDialog(xList, yList, pointRange, viewportWidth, isCategoryAxis);
                        }
                        // Auto picks a strategy from the nullable data flags, and each test counts
                        // a flag only when it holds true, so null behaves like false.
                        if (resamplingMode == Quasalia.Controls.SciChart.Numerics.ResamplingMode.Auto)
                        {
                            // Data shown as 2D takes the same route as Cluster2D.
                            if (dataIsDisplayedAs2d.GetValueOrDefault() && dataIsDisplayedAs2d.HasValue)
                            {
                                return StreamManager.ViewReference<double, double>(xList, yList, pointRange, viewportWidth, isCategoryAxis);
                            }
                            // Only data not known to be evenly spaced, on a value axis, takes the
                            // x-aware paths; evenly spaced data or a category axis drops to plain
                            // ResampleMinMax below.
                            if (!(dataIsEvenlySpaced.GetValueOrDefault() && dataIsEvenlySpaced.HasValue) && !isCategoryAxis)
                            {
                                // Sorted uneven data uses the x-range-aware min/max overload,
                                // while unsorted data gets no thinning and is wrapped over the
                                // whole range with x already converted to doubles.
                                if (dataIsSorted.GetValueOrDefault() && dataIsSorted.HasValue)
                                {
                                    return StreamManager.ViewReference<double,double>(xList, yList, pointRange, viewportWidth, isCategoryAxis, visibleXRange);
                                }
                                return new GroupManager<double>(pointRange, xList, yList, isFifo, isCategoryAxis);
                            }
                            return this.ResampleMinMax(xList, yList, pointRange, viewportWidth, isCategoryAxis);
                        }
                        // Any mode not matched above ends here, including a value outside the
                        // enum's named members.
                        throw new System.Exception(string.Format("Resampling Mode {0} has not been handled", resamplingMode));
                    }
                }
            }
            return this.ResampleMinMax(xList, yList, pointRange, viewportWidth, isCategoryAxis);
        }

        /// <summary>
        /// Splits indexRange into buckets of bucketSize consecutive points and tracks the running minimum
        /// yMin and maximum yMax of y in each bucket. When a bucket closes, it appends the bucket's
        /// last x twice, with y set first to the min and then to the max. Points left after the
        /// last full bucket form one shorter final bucket. Example: Min 0, Max 1002 and
        /// viewportWidth 100 give pointCount 1003 points, bucketSize 5 and lastBucketEnd 999, so indices 0 to
        /// 999 make 200 buckets and 1000 to 1002 make a 201st.
        /// </summary>
        private unsafe Quasalia.Controls.SciChart.Model.DataSeries.IPointSeries ResampleMinMax(System.Collections.Generic.IList<double> xValues, System.Collections.Generic.IList<double> yValues, IndexRange indexRange, int viewportWidth, bool isCategoryAxis)
        {
            int maxIndex = indexRange.Max;
            int minIndex = indexRange.Min;
            int pointCount = maxIndex - minIndex + 1;
            int bucketSize = pointCount / (2 * viewportWidth);
            // This is the initial size of the output buffers, two points per bucket: for a
            // 1000-point range with 5 per bucket, 2 * 1000 / 5 = 400.
            Quasalia.Controls.SciChart.Model.DataSeries.Point2DSeries result = new Quasalia.Controls.SciChart.Model.DataSeries.Point2DSeries(2 * pointCount / bucketSize);
            // The sentinels are double.MaxValue and its negation, so the first value of every
            // bucket replaces both.
            double yMin = double.MaxValue;
            double yMax = double.MinValue;
            int index = minIndex;
            int remaining = bucketSize;
            // This is the last index that completes a full bucket, found as Max minus the
            // remainder of the count divided by the bucket size.
            int lastBucketEnd = maxIndex - pointCount % bucketSize;
            // On a category axis x comes from the index, so no x loader is made and the else
            // branch below is taken.
            SymbolLoader<double> xLoader = (!isCategoryAxis) ? Quasalia.Controls.SciChart.Common.Extensions.EnumerableExtensions.ViewReference<double>(xValues, false) : null;

            SymbolLoader<double> yLoader = Quasalia.Controls.SciChart.Common.Extensions.EnumerableExtensions.ViewReference<double>(yValues, true);
            ServerFactory<double> xBuffer = result.SelectClient;
            ServerFactory<double> yBuffer = result.SearchOptions;
            // The last bucketed index is also limited by the y loader's Count.
            lastBucketEnd = System.Math.Min(yLoader.Count, lastBucketEnd);


            if (xLoader != null)
            {
                // Pins the storage of both loaders at the range start, so x and y are walked in
                // step with raw pointers instead of through the indexer.
                fixed (double* xStart = &xLoader.SelectClient[minIndex])
                {
                    fixed (double* yStart = &yLoader.SelectClient[minIndex])
                    {
                        double* xPtr = xStart;
                        double* yPtr = yStart;
                        while (index <= lastBucketEnd)
                        {
                            double value = *yPtr;
                            // The negated test also takes equal values and NaN, because any
                            // comparison with NaN is false; a NaN taken this way is replaced by
                            // the next value for the same reason.
                            if (!(yMin < value))
                            {
                                yMin = value;
                            }
                            if (!(yMax > value))
                            {
                                yMax = value;
                            }
                            // remaining counts down the points still needed to close the bucket; at
                            // zero the pair is emitted and both the extremes and the counter
                            // reset.
                            if (--remaining == 0)
                            {
                                // The x of the bucket's last point is used for both the min point
                                // and the max point.
                                double x = *xPtr;
                                xBuffer.Add(x);
                                xBuffer.Add(x);
                                yBuffer.Add(yMin);
                                yBuffer.Add(yMax);
                                yMin = double.MaxValue;
                                yMax = double.MinValue;
                                remaining = bucketSize;
                            }
                            index++;
                            xPtr++;
                            yPtr++;
                        }
                    }
                }
            }
            else
            {
                // Runs on a category axis or when no x loader was returned; x is then the index
                // itself, or it is read from xValues directly.
                while (index <= lastBucketEnd)
                {
                    double value = yLoader[index];
                    if (!(yMin < value))
                    {
                        yMin = value;
                    }
                    if (!(yMax > value))
                    {
                        yMax = value;
                    }
                    if (--remaining == 0)
                    {
                        double x = (!isCategoryAxis) ? ((xLoader != null) ? xLoader[index] : xValues[index]) : ((double)index);
                        xBuffer.Add(x);
                        xBuffer.Add(x);
                        yBuffer.Add(yMin);
                        yBuffer.Add(yMax);
                        yMin = double.MaxValue;
                        yMax = double.MinValue;
                        remaining = bucketSize;
                    }
                    index++;
                }
            }

            // A remainder exists only when lastBucketEnd stopped short of Max, and the leftover points are
            // folded into one last bucket.
            if (maxIndex != lastBucketEnd)
            {
                while (index <= maxIndex)
                {
                    double value = yLoader[index];
                    // Plain comparisons are used here, so a NaN leaves the running min and max
                    // unchanged.
                    if (value < yMin)
                    {
                        yMin = value;
                    }
                    if (value > yMax)
                    {
                        yMax = value;
                    }
                    index++;
                }
                // The final bucket takes the x at Max; on a category axis it takes Max itself.
                double lastX = (!isCategoryAxis) ? ((xLoader != null) ? xLoader[maxIndex] : xValues[maxIndex]) : ((double)maxIndex);
                xBuffer.Add(lastX);
                xBuffer.Add(lastX);
                yBuffer.Add(yMin);
                yBuffer.Add(yMax);
            }
            return result;
        }
    }
}
