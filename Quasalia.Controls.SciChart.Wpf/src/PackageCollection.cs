/*
 * Selects a thinning strategy for series where both x and y are generic comparable types, and
 * passes the raw typed columns to the helpers without converting them here. When StreamManager's
 * check says resampling applies, the mode picks a StreamManager overload or the instance
 * ViewReference. Otherwise the range is wrapped unthinned by ContextManager. The static
 * constructor creates type helpers for both generic arguments once per closed type.
 */
using Quasalia.Controls.SciChart.Model.DataSeries;
using Quasalia.Controls.SciChart.Numerics;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal partial class PackageCollection<T0, windowCache> : StreamManager where T0 : IComparable where windowCache : IComparable
    {
        public PackageCollection()
        {
        }

        /// <summary>
        /// Runs once per closed generic type, before first use, and fills the per-type static
        /// fields uriInstance and ada.
        /// </summary>
        static PackageCollection()
        {
            uriInstance = RegistrySet.ViewReference<T0>();
            ada = RegistrySet.ViewReference<windowCache>();
        }

        public sealed override IPointSeries Execute(ResamplingMode resamplingMode, IndexRange pointRange, int viewportWidth, bool isFifo, bool isCategoryAxis, IList xColumn, IList yColumn, bool? dataIsSorted, bool? dataIsEvenlySpaced, bool? dataIsDisplayedAs2d, IRange visibleXRange)
        {
            // The layout here is the opposite of the double and float resamplers: true enters
            // resampling, and false falls to the ContextManager wrap at the end.
            if (StreamManager.ViewReference(resamplingMode, pointRange, viewportWidth))
            {
                if (resamplingMode == ResamplingMode.Cluster2D)
                {
                    int viewportWidth2 = viewportWidth;
                    IndexRange pointRange2 = pointRange;
                    bool isCategoryAxis2 = isCategoryAxis;
                    // The casts throw InvalidCastException unless the columns are IList<T0> and
                    // IList<windowCache>.
                    return StreamManager.ViewReference<T0, windowCache>((IList<T0>)xColumn, (IList<windowCache>)yColumn, pointRange2, viewportWidth2, isCategoryAxis2);
                }
                if (resamplingMode == ResamplingMode.MinMaxWithUnevenSpacing)
                {
                    int viewportWidth3 = viewportWidth;
                    IndexRange pointRange3 = pointRange;
                    bool isCategoryAxis3 = isCategoryAxis;
                    return StreamManager.ViewReference<T0, windowCache>((IList<T0>)xColumn, (IList<windowCache>)yColumn, pointRange3, viewportWidth3, isCategoryAxis3, visibleXRange);
                }
                // MinMax and Nyquist bypass this block and reach the instance ViewReference call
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
                            return SelectClient((IList<T0>)xColumn, (IList<windowCache>)yColumn, pointRange4, viewportWidth4, isCategoryAxis4);
                        }
                        if (resamplingMode == ResamplingMode.Min)
                        {
                            int viewportWidth5 = viewportWidth;
                            IndexRange pointRange5 = pointRange;
                            bool isCategoryAxis5 = isCategoryAxis;
                            return SearchOptions((IList<T0>)xColumn, (IList<windowCache>)yColumn, pointRange5, viewportWidth5, isCategoryAxis5);
                        }
                        else
                        {
                            if (resamplingMode == ResamplingMode.Mid)
                            {
                                int viewportWidth6 = viewportWidth;
                                IndexRange pointRange6 = pointRange;
                                bool isCategoryAxis6 = isCategoryAxis;
                                return HideDialog((IList<T0>)xColumn, (IList<windowCache>)yColumn, pointRange6, viewportWidth6, isCategoryAxis6);
                            }
                            // Auto treats a null flag as false; only a true value counts.
                            if (resamplingMode == ResamplingMode.Auto)
                            {
                                bool? flag = dataIsDisplayedAs2d;
                                if (flag.GetValueOrDefault() && flag.HasValue)
                                {
                                    int viewportWidth7 = viewportWidth;
                                    IndexRange pointRange7 = pointRange;
                                    bool isCategoryAxis7 = isCategoryAxis;
                                    return StreamManager.ViewReference<T0, windowCache>((IList<T0>)xColumn, (IList<windowCache>)yColumn, pointRange7, viewportWidth7, isCategoryAxis7);
                                }
                                bool? flag2 = dataIsEvenlySpaced;
                                // Evenly spaced data or a category axis goes to the instance
                                // ViewReference. Otherwise sorted data uses the x-range-aware
                                // overload, and unsorted data is wrapped unthinned.
                                if (!(flag2.GetValueOrDefault() && flag2.HasValue) && !isCategoryAxis)
                                {
                                    bool? flag3 = dataIsSorted;
                                    if (flag3.GetValueOrDefault() && flag3.HasValue)
                                    {
                                        int viewportWidth8 = viewportWidth;
                                        IndexRange pointRange8 = pointRange;
                                        bool isCategoryAxis8 = isCategoryAxis;
                                        IRange visibleXRange2 = visibleXRange;
                                        return StreamManager.ViewReference<T0, windowCache>((IList<T0>)xColumn, (IList<windowCache>)yColumn, pointRange8, viewportWidth8, isCategoryAxis8, visibleXRange2);
                                    }
                                    IndexRange pointRange9 = pointRange;
                                    bool isFifo2 = isFifo;
                                    bool isCategoryAxis9 = isCategoryAxis;
                                    return new ContextManager<T0, windowCache>(pointRange9, (IList<T0>)xColumn, (IList<windowCache>)yColumn, isFifo2, isCategoryAxis9);
                                }
                                int viewportWidth9 = viewportWidth;
                                IndexRange pointRange10 = pointRange;
                                bool isCategoryAxis10 = isCategoryAxis;
                                return this.ViewReference((IList<T0>)xColumn, (IList<windowCache>)yColumn, pointRange10, viewportWidth9, isCategoryAxis10);
                            }
                            // Thrown for any mode value not matched above.
                            throw new Exception(string.Format("Resampling Mode {0} has not been handled", resamplingMode));
                        }
                    }
                }
                int viewportWidth10 = viewportWidth;
                IndexRange pointRange11 = pointRange;
                bool isCategoryAxis11 = isCategoryAxis;
                return this.ViewReference((IList<T0>)xColumn, (IList<windowCache>)yColumn, pointRange11, viewportWidth10, isCategoryAxis11);
            }
            // No resampling is needed, so the whole requested range is wrapped as doubles.
            IndexRange pointRange12 = pointRange;
            bool isFifo3 = isFifo;
            bool isCategoryAxis12 = isCategoryAxis;
            return new ContextManager<T0, windowCache>(pointRange12, (IList<T0>)xColumn, (IList<windowCache>)yColumn, isFifo3, isCategoryAxis12);
        }

        private static readonly ActivityStack<T0> uriInstance;

        private static readonly ActivityStack<windowCache> ada;
    }
}
