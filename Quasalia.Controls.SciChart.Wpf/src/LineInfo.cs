using System;
using System.Collections;
using System.Collections.Generic;
using Quasalia.Controls.SciChart.Model.DataSeries;
using Quasalia.Controls.SciChart.Numerics;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Class for processing series with Int32 Y-values when resampling is required at runtime
    /// </summary>
    /// <typeparam name="TX">The type of the XValue</typeparam>
    internal partial class LineInfo<TX> : DatabaseStream
        where TX : IComparable
    {
        /// <summary>
        /// Initiliazes the class
        /// </summary>
        public LineInfo() : base()
        {
        }

        /// <summary>
        /// When executed, performes a resampling operation on the X and Y values based upon
        /// <paramref name="resamplingMode" /> parameters
        /// </summary>
        /// <param name="resamplingMode">The <see cref="ResamplingMode" /> mode to use. If set to None, returns the existing dataseries</param>
        /// <param name="pointRange">The range of indices on which to perform resampling</param>
        /// <param name="viewportWidth">The width in pixels of the surface containing the parent series</param>
        /// <param name="isFifo">Indicates if the original dataseries is FIFO and requires correc indexing</param>
        /// <param name="isCategoryAxis">Indicates if the original dataseries in on a category axis</param>
        /// <param name="xValues">A list of X-Values which are the serieses XValues</param>
        /// <param name="yValues">A list of Y-Values which are the serieses yValues</param>
        /// <param name="dataIsSorted"></param>
        /// <param name="dataIsEvenlySpaced"></param>
        /// <param name="dataIsDisplayedAs2d"></param>
        /// <param name="visibleXRange"></param>
        /// <returns>The resampled dataseries</returns>
        public sealed override IPointSeries Execute(
            ResamplingMode resamplingMode, IndexRange pointRange, int viewportWidth, bool isFifo,
            bool isCategoryAxis,
            IList xValues, IList yValues,
            bool? dataIsSorted, 
            bool? dataIsEvenlySpaced,
            bool? dataIsDisplayedAs2d, IRange visibleXRange)
        {
            // No resample required just use the existing series
            if (!ResamplingRequired(resamplingMode, pointRange, viewportWidth))
            {
                // The unresampled series keeps every point of pointRange; yValues must really be
                // an IList<int> or the cast throws InvalidCastException.
                return new QueryMenuTemplate<TX>(pointRange, (IList<TX>) xValues, (IList<int>) yValues, isFifo, isCategoryAxis);
            }

            // Resamplers here
            if (resamplingMode == ResamplingMode.Cluster2D)
            {
                // Cluster2D is the overload without visibleXRange, so points are grouped in two
                // dimensions rather than by X order.
                return OverlapConfiguration<TX, int>((IList<TX>)xValues, (IList<int>)yValues, pointRange, viewportWidth, isCategoryAxis); 
            }

            if (resamplingMode == ResamplingMode.MinMaxWithUnevenSpacing)
            {
                // Passing visibleXRange selects the overload for sorted but unevenly spaced
                // X-values.
                return OverlapConfiguration<TX, int>((IList<TX>)xValues, (IList<int>)yValues, pointRange, viewportWidth, isCategoryAxis, visibleXRange);
            }

            // MinMax and Nyquist share one resampler here, so both give the same output.
            if (resamplingMode == ResamplingMode.MinMax || resamplingMode == ResamplingMode.Nyquist)
            {
                return PerformMinMaxClustering((IList<TX>)xValues, (IList<int>)yValues, pointRange, viewportWidth, isCategoryAxis);
            }

            if (resamplingMode == ResamplingMode.Max)
            {
                // Keeps only the largest Y of each group of points.
                return ProcessMaxim((IList<TX>)xValues, (IList<int>)yValues, pointRange, viewportWidth, isCategoryAxis);

            }

            if (resamplingMode == ResamplingMode.Min)
            {
                // Keeps only the smallest Y of each group of points.
                return ApplyMinimumConstraint((IList<TX>)xValues, (IList<int>)yValues, pointRange, viewportWidth, isCategoryAxis);
            }

            if (resamplingMode == ResamplingMode.Mid)
            {
                // Mid keeps one middle value for each group of points.
                return ProcessSeriesData((IList<TX>)xValues, (IList<int>)yValues, pointRange, viewportWidth, isCategoryAxis);
            }

            // Auto requires a bit of thought
            if (resamplingMode == ResamplingMode.Auto)
            {
                // Dara is displayeds as 2D then use clustering
                if (dataIsDisplayedAs2d == true && dataIsDisplayedAs2d.HasValue)
                {
                    // A 2D display takes priority over the spacing and sorting hints, so scattered
                    // data is clustered even when it is also sorted.
                    return OverlapConfiguration<TX, int>((IList<TX>)xValues, (IList<int>)yValues, pointRange, viewportWidth, isCategoryAxis);
                }

                // Data is evenly spaced and sorted then MinMaxResampler
                if ((dataIsEvenlySpaced == true && dataIsEvenlySpaced.HasValue) || isCategoryAxis)
                {
                    // A category axis places points by index, so its spacing is always even and
                    // MinMax applies whatever dataIsEvenlySpaced says.
                    return PerformMinMaxClustering((IList<TX>)xValues, (IList<int>)yValues, pointRange, viewportWidth, isCategoryAxis);
                }

                // Data is sorted but unevenly spaced, use efficient MinMaxWithUnevenSpacing
                if (dataIsSorted == true && dataIsSorted.HasValue)
                {
                    // A null hint counts as false here, so when nothing about the data is known,
                    // Auto falls through and returns the points unresampled.
                    return OverlapConfiguration<TX, int>((IList<TX>)xValues, (IList<int>)yValues, pointRange, viewportWidth, isCategoryAxis, visibleXRange);
                }

                // Default behaviour return the existing series
                return new QueryMenuTemplate<TX>(pointRange, (IList<TX>)xValues, (IList<int>)yValues, isFifo, isCategoryAxis);
            }

            // Only reached for a mode none of the branches handles; None never gets here because
            // ResamplingRequired is checked first.
            throw new Exception(string.Format("ResamplingMode {0} not supported", resamplingMode));
        }
    }
}
