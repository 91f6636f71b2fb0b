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
            int viewportWidth2 = viewportWidth;
            IndexRange indexRange = pointRange;
            
            // When this check on mode, range and width returns false, the raw columns are wrapped
            // for the range without conversion and keep their original x type. The casts throw
            // InvalidCastException unless the columns are IList<uriInstance> and IList<double>.
            if (StreamManager.ViewReference(resamplingMode, indexRange, viewportWidth2) == false)
            {
                return (Quasalia.Controls.SciChart.Model.DataSeries.IPointSeries)(new GroupManager<uriInstance>(indexRange, (System.Collections.Generic.IList<uriInstance>)xColumn,(System.Collections.Generic.IList<double>)yColumn, isFifo, isCategoryAxis));
            }
            
            // x is converted once here, so every resampling branch below works on doubles.
            System.Collections.Generic.IList<double> xList = LineSite.CopyBuilder<uriInstance>((System.Collections.Generic.IList<uriInstance>)xColumn);
            System.Collections.Generic.IList<double> list = (System.Collections.Generic.IList<double>)yColumn;
            // Cluster2D and MinMaxWithUnevenSpacing go to the two StreamManager overloads, and
            // only the second also receives visibleXRange.
            if (resamplingMode == Quasalia.Controls.SciChart.Numerics.ResamplingMode.Cluster2D)
            {
                return StreamManager.ViewReference<double,double>(xList, list, pointRange, viewportWidth, isCategoryAxis);
            }
            if (resamplingMode == Quasalia.Controls.SciChart.Numerics.ResamplingMode.MinMaxWithUnevenSpacing)
            {
                return StreamManager.ViewReference<double,double>(xList, list, pointRange, viewportWidth, isCategoryAxis, visibleXRange);
            }
            // MinMax and Nyquist skip this whole block and fall through to the ResampleMinMax call
            // at the end, so both modes give the same output here.
            if (resamplingMode != Quasalia.Controls.SciChart.Numerics.ResamplingMode.MinMax)
            {
                if (resamplingMode != Quasalia.Controls.SciChart.Numerics.ResamplingMode.Nyquist)
                {
                    if (resamplingMode == Quasalia.Controls.SciChart.Numerics.ResamplingMode.Max)
                    {
                        int viewportWidth3 = viewportWidth;
                        IndexRange indexRange2 = pointRange;                        
                        return SelectClient(xList, list, indexRange2, viewportWidth3, isCategoryAxis);
                    }
                    if (resamplingMode == Quasalia.Controls.SciChart.Numerics.ResamplingMode.Min)
                    {
                        int viewportWidth4 = viewportWidth;
                        IndexRange indexRange3 = pointRange;
                        
                        return SearchOptions(xList, list, indexRange3, viewportWidth4, isCategoryAxis);
                    }
                    else
                    {
                        if (resamplingMode == Quasalia.Controls.SciChart.Numerics.ResamplingMode.Mid)
                        {
                            int viewportWidth5 = viewportWidth;
                            IndexRange indexRange4 = pointRange;
                            
                            return HideDialog(xList, list, indexRange4, viewportWidth5, isCategoryAxis);
                        }
                        // Auto picks a strategy from the nullable data flags, and each test counts
                        // a flag only when it holds true, so null behaves like false.
                        if (resamplingMode == Quasalia.Controls.SciChart.Numerics.ResamplingMode.Auto)
                        {
                            System.Nullable<bool> flag = dataIsDisplayedAs2d;
                            
                            // Data shown as 2D takes the same route as Cluster2D.
                            if (flag.GetValueOrDefault() && flag.HasValue)
                            {
                                int viewportWidth6 = viewportWidth2;
                                IndexRange indexRange5 = indexRange;
                                return StreamManager.ViewReference<double, double>(xList, list, indexRange5, viewportWidth6, isCategoryAxis);
                            }
                            System.Nullable<bool> flag2 = dataIsEvenlySpaced;
                            
                            // Only data not known to be evenly spaced, on a value axis, takes the
                            // x-aware paths; evenly spaced data or a category axis drops to plain
                            // ResampleMinMax below.
                            if (!(flag2.GetValueOrDefault() && flag2.HasValue) && !isCategoryAxis)
                            {
                                System.Nullable<bool> flag3 = dataIsSorted;
                                
                                // Sorted uneven data uses the x-range-aware min/max overload,
                                // while unsorted data gets no thinning and is wrapped over the
                                // whole range with x already converted to doubles.
                                if (flag3.GetValueOrDefault() && flag3.HasValue)
                                {
                                    int viewportWidth7 = viewportWidth;
                                    IndexRange indexRange6 = pointRange;
                                    
                                    return StreamManager.ViewReference<double,double>(xList, list, indexRange6, viewportWidth7, isCategoryAxis, visibleXRange);
                                }
                                IndexRange indexRange7 = pointRange;
                                
                                return new GroupManager<double>(indexRange7, xList, list, isFifo, isCategoryAxis);
                            }
                            int viewportWidth9 = viewportWidth;
                            IndexRange indexRange8 = pointRange;
                            
                            return this.ResampleMinMax(xList, list, indexRange8, viewportWidth9, isCategoryAxis);
                        }
                        // Any mode not matched above ends here, including a value outside the
                        // enum's named members.
                        throw new System.Exception(string.Format("Resampling Mode {0} has not been handled", resamplingMode));
                    }
                }
            }
            int viewportWidth10 = viewportWidth;
            IndexRange indexRange9 = pointRange;
            
            return this.ResampleMinMax(xList, list, indexRange9, viewportWidth10, isCategoryAxis);
        }

        /// <summary>
        /// Splits indexRange into buckets of num5 consecutive points and tracks the running minimum
        /// num6 and maximum num7 of y in each bucket. When a bucket closes, it appends the bucket's
        /// last x twice, with y set first to the min and then to the max. Points left after the
        /// last full bucket form one shorter final bucket. Example: Min 0, Max 1002 and
        /// viewportWidth 100 give num3 1003 points, num4 200, num5 5 and num10 999, so indices 0 to
        /// 999 make 200 buckets and 1000 to 1002 make a 201st.
        /// </summary>
        private unsafe Quasalia.Controls.SciChart.Model.DataSeries.IPointSeries ResampleMinMax(System.Collections.Generic.IList<double> xValues, System.Collections.Generic.IList<double> yValues, IndexRange indexRange, int viewportWidth, bool isCategoryAxis)
        {
            int num = indexRange.Max;
            int num2 = indexRange.Min;
            int num3 = num - num2 + 1;
            int num4 = 2 * viewportWidth;
            int num5 = num3 / num4;
            // This is the initial size of the output buffers, two points per bucket: for a
            // 1000-point range with 5 per bucket, 2 * 1000 / 5 = 400.
            int capacity = 2 * num3 / num5;
            Quasalia.Controls.SciChart.Model.DataSeries.Point2DSeries point2DSeries = new Quasalia.Controls.SciChart.Model.DataSeries.Point2DSeries(capacity);
            // The sentinels are double.MaxValue and its negation, so the first value of every
            // bucket replaces both.
            double num6 = 1.7976931348623157E+308;
            double num7 = -1.7976931348623157E+308;
            int num8 = num2;
            int num9 = num5;
            // This is the last index that completes a full bucket, found as Max minus the
            // remainder of the count divided by the bucket size.
            int num10 = num - num3 % num5;
            // On a category axis x comes from the index, so no x loader is made and the else
            // branch below is taken.
            SymbolLoader<double> symbolLoader = (!isCategoryAxis) ? Quasalia.Controls.SciChart.Common.Extensions.EnumerableExtensions.ViewReference<double>(xValues, false) : null;

            SymbolLoader<double> yLoader = Quasalia.Controls.SciChart.Common.Extensions.EnumerableExtensions.ViewReference<double>(yValues, true);
            ServerFactory<double> xBuffer = point2DSeries.SelectClient;
            ServerFactory<double> yBuffer = point2DSeries.SearchOptions;
            // The last bucketed index is also limited by the y loader's Count.
            num10 = (int)System.Math.Min((long)yLoader.Count, (long)num10);


            if (symbolLoader != null)
            {
                // Pins the storage of both loaders at the range start, so x and y are walked in
                // step with raw pointers instead of through the indexer.
                fixed (double* ptr = &symbolLoader.SelectClient[num2])
                {
                    fixed (double* ptr2 = &yLoader.SelectClient[num2])
                    {
                        double* ptr3 = ptr;
                        double* ptr4 = ptr2;
                        while (num8 <= num10)
                        {
                            double value = *ptr4;
                            // The negated test also takes equal values and NaN, because any
                            // comparison with NaN is false; a NaN taken this way is replaced by
                            // the next value for the same reason.
                            if (!(num6 < value))
                            {
                                num6 = value;
                            }
                            if (!(num7 > value))
                            {
                                num7 = value;
                            }
                            // num9 counts down the points still needed to close the bucket; at
                            // zero the pair is emitted and both the extremes and the counter
                            // reset.
                            if (--num9 == 0)
                            {
                                // The x of the bucket's last point is used for both the min point
                                // and the max point.
                                double num11 = *ptr3;
                                xBuffer.Add(num11);
                                xBuffer.Add(num11);
                                yBuffer.Add(num6);
                                yBuffer.Add(num7);
                                num6 = 1.7976931348623157E+308;
                                num7 = -1.7976931348623157E+308;
                                num9 = num5;
                            }
                            num8++;
                            ptr3++;
                            ptr4++;
                        }
                    }
                }
            }
            else
            {
                // Runs on a category axis or when no x loader was returned; x is then the index
                // itself, or it is read from xValues directly.
                while (num8 <= num10)
                {
                    double value = yLoader[num8];
                    if (!(num6 < value))
                    {
                        num6 = value;
                    }
                    if (!(num7 > value))
                    {
                        num7 = value;
                    }
                    if (--num9 == 0)
                    {
                        double num13 = (double)((!isCategoryAxis) ? ((symbolLoader != null) ? symbolLoader[num8] : xValues[num8]) : ((double)num8));
                        xBuffer.Add(num13);
                        xBuffer.Add(num13);
                        yBuffer.Add(num6);
                        yBuffer.Add(num7);
                        num6 = 1.7976931348623157E+308;
                        num7 = -1.7976931348623157E+308;
                        num9 = num5;
                    }
                    num8++;
                }
            }

            // A remainder exists only when num10 stopped short of Max, and the leftover points are
            // folded into one last bucket.
            if (num != num10)
            {
                while (num8 <= num)
                {
                    double value = yLoader[num8];
                    // Plain comparisons are used here, so a NaN leaves the running min and max
                    // unchanged.
                    if (value < num6)
                    {
                        num6 = value;
                    }
                    if (value > num7)
                    {
                        num7 = value;
                    }
                    num8++;
                }
                // The final bucket takes the x at Max; on a category axis it takes Max itself.
                double num14 = (double)((!isCategoryAxis) ? ((symbolLoader != null) ? symbolLoader[num] : xValues[num]) : ((double)num));
                xBuffer.Add(num14);
                xBuffer.Add(num14);
                yBuffer.Add(num6);
                yBuffer.Add(num7);
            }
            return (Quasalia.Controls.SciChart.Model.DataSeries.IPointSeries)point2DSeries;
        }
    }
}
