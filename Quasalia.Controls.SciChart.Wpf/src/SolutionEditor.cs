using System;
using System.Collections;
using System.Collections.Generic;
using Quasalia.Controls.SciChart.Model.DataSeries;
using Quasalia.Controls.SciChart.Numerics;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Class for processing series with X and Y values of any comparable type when resampling is required at runtime
    /// </summary>
    /// <typeparam name="TX">The type of the XValue</typeparam>
    /// <typeparam name="TY">The type of the YValue</typeparam>
    internal partial class SolutionEditor<TX, TY> : DatabaseStream
        where TX : IComparable
        where TY : IComparable
    {
        /// <summary>
        /// Built once per closed generic type, shared by every instance with the same TX and TY.
        /// </summary>
        private static readonly ComponentEventArgs<TX> _xMath = MethodList.Create<TX>();
        private static readonly ComponentEventArgs<TY> _yMath = MethodList.Create<TY>();

        /// <summary>
        /// Initiliazes the class
        /// </summary>
        public SolutionEditor() : base()
        {
        }

        /// <summary>
        /// When executed, performes a resampling operation on the X and Y values based upon
        /// <paramref name="resamplingMode" /> parameters
        /// </summary>
        /// <param name="resamplingMode">The <see cref="ResamplingMode" /> mode to use. If set to None, returns the existing dataseries</param>
        /// <param name="pointRange">The range of indices on which to perform resampling</param>
        /// <param name="viewportWidth">The width in pixels of the surface containing the parent series</param>
        /// <param name="isFifo">Indicates if the original dataseries is FIFO and requires correct indexing</param>
        /// <param name="isCategoryAxis">Indicates if the original dataseries is on a category axis</param>
        /// <param name="xValues">Array of X values</param>
        /// <param name="yValues">Array values from Y</param>
        /// <param name="dataIsSorted"></param>
        /// <param name="dataIsEvenlySpaced"></param>
        /// <param name="dataIsDisplayedAs2d"></param>
        /// <param name="visibleXRange"></param>
        /// <returns>Processed dataseries</returns>
        public sealed override IPointSeries Execute(ResamplingMode resamplingMode, IndexRange pointRange, int viewportWidth, bool isFifo,
            bool isCategoryAxis,
            IList xValues, IList yValues,
            bool? dataIsSorted,
            bool? dataIsEvenlySpaced,
            bool? dataIsDisplayedAs2d, 
            IRange visibleXRange)
        {
            // No resample required just use the existing series
            if (!ResamplingRequired(resamplingMode, pointRange, viewportWidth))
            {
                // No resampling needed: the points of pointRange go out unchanged, with TY values
                // kept in their own type.
                return new ToolboxResolver<TX, TY>(pointRange, (IList<TX>) xValues, (IList<TY>) yValues, isFifo,
                    isCategoryAxis);
            }

            // Resamplers here
            if (resamplingMode == ResamplingMode.Cluster2D)
            {
                // Cluster2D uses the overload without visibleXRange.
                return OverlapConfiguration<TX, TY>((IList<TX>) xValues, (IList<TY>) yValues, pointRange, viewportWidth,
                    isCategoryAxis);
            }

            if (resamplingMode == ResamplingMode.MinMaxWithUnevenSpacing)
            {
                // visibleXRange is only given to the uneven-spacing resampler.
                return OverlapConfiguration<TX, TY>((IList<TX>) xValues, (IList<TY>) yValues, pointRange, viewportWidth, 
                    isCategoryAxis, visibleXRange);
            }

            // Nyquist is treated exactly like MinMax.
            if (resamplingMode == ResamplingMode.MinMax || resamplingMode == ResamplingMode.Nyquist)
            {
                // Used for both MinMax and Nyquist.
                return PerformMinMaxClustering((IList<TX>) xValues, (IList<TY>) yValues, pointRange, viewportWidth,
                    isCategoryAxis);
            }

            if (resamplingMode == ResamplingMode.Max)
            {
                // Keeps the maximum Y of each group.
                return ProcessMaxim((IList<TX>) xValues, (IList<TY>) yValues, pointRange, viewportWidth, isCategoryAxis);

            }

            if (resamplingMode == ResamplingMode.Min)
            {
                // Keeps the minimum Y of each group.
                return ApplyMinimumConstraint((IList<TX>) xValues, (IList<TY>) yValues, pointRange, viewportWidth,
                    isCategoryAxis);
            }

            if (resamplingMode == ResamplingMode.Mid)
            {
                // Keeps one middle value for each group.
                return ProcessSeriesData((IList<TX>) xValues, (IList<TY>) yValues, pointRange, viewportWidth, 
                    isCategoryAxis);
            }

            // Auto requires a bit of thought
            if (resamplingMode == ResamplingMode.Auto)
            {
                // Dara is displayeds as 2D then use clustering
                if (dataIsDisplayedAs2d == true && dataIsDisplayedAs2d.HasValue)
                {
                    // 2D display is checked first and overrides the sorting and spacing hints.
                    return OverlapConfiguration<TX, TY>((IList<TX>) xValues, (IList<TY>) yValues, pointRange, viewportWidth,
                        isCategoryAxis);
                }

                // Data is evenly spaced and sorted then MinMaxResampler
                if ((dataIsEvenlySpaced == true && dataIsEvenlySpaced.HasValue) || isCategoryAxis)
                {
                    // On a category axis points are evenly spaced by index, so MinMax is chosen
                    // regardless of the spacing hint.
                    return PerformMinMaxClustering((IList<TX>) xValues, (IList<TY>) yValues, pointRange, viewportWidth,
                        isCategoryAxis);
                }

                // Data is sorted but unevenly spaced, use efficient MinMaxWithUnevenSpacing
                if (dataIsSorted == true && dataIsSorted.HasValue)
                {
                    // Unknown (null) hints count as false, so only data known to be sorted gets
                    // this resampler.
                    return OverlapConfiguration<TX, TY>((IList<TX>) xValues, (IList<TY>) yValues, pointRange, viewportWidth,
                        isCategoryAxis, visibleXRange);
                }

                // Default behaviour return the existing series
                return new ToolboxResolver<TX, TY>(pointRange, (IList<TX>) xValues, (IList<TY>) yValues, isFifo, isCategoryAxis);
            }

            // Any mode not handled above is rejected rather than silently drawn unresampled.
            throw new Exception(string.Format("ResamplingMode {0} not supported", resamplingMode));
        }
    }
}
