/*
 * Selects a thinning strategy for series with comparable x values and integer y values, and passes
 * the raw typed columns to StreamManager's helpers and to the instance ViewReference. In two cases
 * the range goes unthinned to MemoryLayout, which copies the integers into doubles: when
 * StreamManager's check says resampling is not needed, and when Auto meets unsorted uneven data.
 */
using Quasalia.Controls.SciChart.Model.DataSeries;
using Quasalia.Controls.SciChart.Numerics;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal partial class TextFileEditor<uriInstance> : StreamManager where uriInstance : IComparable
    {
        public TextFileEditor()
        {
        }

        public sealed override IPointSeries Execute(ResamplingMode resamplingMode, IndexRange pointRange, int viewportWidth, bool isFifo, bool isCategoryAxis, IList xColumn, IList yColumn, bool? dataIsSorted, bool? dataIsEvenlySpaced, bool? dataIsDisplayedAs2d, IRange visibleXRange)
        {
            // True enters resampling, and false falls to the MemoryLayout wrap at the end.
            if (StreamManager.ViewReference(resamplingMode, pointRange, viewportWidth))
            {
                if (resamplingMode == ResamplingMode.Cluster2D)
                {
                    int viewportWidth2 = viewportWidth;
                    IndexRange pointRange2 = pointRange;
                    bool isCategoryAxis2 = isCategoryAxis;
                    // The casts throw InvalidCastException unless the columns are
                    // IList<uriInstance> and IList<int>.
                    return StreamManager.ViewReference<uriInstance, int>((IList<uriInstance>)xColumn, (IList<int>)yColumn, pointRange2, viewportWidth2, isCategoryAxis2);
                }
                // This overload is the only one here that receives visibleXRange, both for this
                // mode and for sorted uneven data under Auto.
                if (resamplingMode == ResamplingMode.MinMaxWithUnevenSpacing)
                {
                    int viewportWidth3 = viewportWidth;
                    IndexRange pointRange3 = pointRange;
                    bool isCategoryAxis3 = isCategoryAxis;
                    return StreamManager.ViewReference<uriInstance, int>((IList<uriInstance>)xColumn, (IList<int>)yColumn, pointRange3, viewportWidth3, isCategoryAxis3, visibleXRange);
                }
                // MinMax and Nyquist skip this block and reach the instance ViewReference call
                // after it.
                if (resamplingMode != ResamplingMode.MinMax)
                {
                    if (resamplingMode != ResamplingMode.Nyquist)
                    {
                        if (resamplingMode == ResamplingMode.Max)
                        {
                            int viewportWidth4 = viewportWidth;
                            IndexRange pointRange4 = pointRange;
                            bool isCategoryAxis4 = isCategoryAxis;
                            return SelectClient((IList<uriInstance>)xColumn, (IList<int>)yColumn, pointRange4, viewportWidth4, isCategoryAxis4);
                        }
                        if (resamplingMode == ResamplingMode.Min)
                        {
                            int viewportWidth5 = viewportWidth;
                            IndexRange pointRange5 = pointRange;
                            bool isCategoryAxis5 = isCategoryAxis;
                            return SearchOptions((IList<uriInstance>)xColumn, (IList<int>)yColumn, pointRange5, viewportWidth5, isCategoryAxis5);
                        }
                        else
                        {
                            if (resamplingMode == ResamplingMode.Mid)
                            {
                                int viewportWidth6 = viewportWidth;
                                IndexRange pointRange6 = pointRange;
                                bool isCategoryAxis6 = isCategoryAxis;
                                return HideDialog((IList<uriInstance>)xColumn, (IList<int>)yColumn, pointRange6, viewportWidth6, isCategoryAxis6);
                            }
                            // Auto honours each nullable flag only when it is true, so null counts
                            // as false.
                            if (resamplingMode == ResamplingMode.Auto)
                            {
                                bool? nullable = dataIsDisplayedAs2d;
                                if (nullable.GetValueOrDefault() && nullable.HasValue)
                                {
                                    int viewportWidth7 = viewportWidth;
                                    IndexRange pointRange7 = pointRange;
                                    bool isCategoryAxis7 = isCategoryAxis;
                                    return StreamManager.ViewReference<uriInstance, int>((IList<uriInstance>)xColumn, (IList<int>)yColumn, pointRange7, viewportWidth7, isCategoryAxis7);
                                }
                                bool? nullable2 = dataIsEvenlySpaced;
                                // Uneven spacing on a value axis needs x-aware handling: sorted
                                // data uses the x-range overload and unsorted data is copied
                                // unthinned. Any other data is thinned by the instance
                                // ViewReference.
                                if (!(nullable2.GetValueOrDefault() && nullable2.HasValue) && !isCategoryAxis)
                                {
                                    bool? nullable3 = dataIsSorted;
                                    if (nullable3.GetValueOrDefault() && nullable3.HasValue)
                                    {
                                        int viewportWidth8 = viewportWidth;
                                        IndexRange pointRange8 = pointRange;
                                        bool isCategoryAxis8 = isCategoryAxis;
                                        IRange visibleXRange2 = visibleXRange;
                                        return StreamManager.ViewReference<uriInstance, int>((IList<uriInstance>)xColumn, (IList<int>)yColumn, pointRange8, viewportWidth8, isCategoryAxis8, visibleXRange2);
                                    }
                                    IndexRange pointRange9 = pointRange;
                                    bool isFifo2 = isFifo;
                                    bool isCategoryAxis9 = isCategoryAxis;
                                    return new MemoryLayout<uriInstance>(pointRange9, (IList<uriInstance>)xColumn, (IList<int>)yColumn, isFifo2, isCategoryAxis9);
                                }
                                int viewportWidth9 = viewportWidth;
                                IndexRange pointRange10 = pointRange;
                                bool isCategoryAxis10 = isCategoryAxis;
                                return this.ViewReference((IList<uriInstance>)xColumn, (IList<int>)yColumn, pointRange10, viewportWidth9, isCategoryAxis10);
                            }
                            // Any mode value not matched above ends here.
                            throw new Exception(string.Format("Resampling Mode {0} has not been handled", resamplingMode));
                        }
                    }
                }
                int viewportWidth10 = viewportWidth;
                IndexRange pointRange11 = pointRange;
                bool isCategoryAxis11 = isCategoryAxis;
                return this.ViewReference((IList<uriInstance>)xColumn, (IList<int>)yColumn, pointRange11, viewportWidth10, isCategoryAxis11);
            }
            IndexRange pointRange12 = pointRange;
            bool isFifo3 = isFifo;
            bool isCategoryAxis12 = isCategoryAxis;
            return new MemoryLayout<uriInstance>(pointRange12, (IList<uriInstance>)xColumn, (IList<int>)yColumn, isFifo3, isCategoryAxis12);
        }
    }
}
