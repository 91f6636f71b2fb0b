using System;
using System.Collections;
using System.Collections.Generic;
using Quasalia.Controls.SciChart.Model.DataSeries;
using Quasalia.Controls.SciChart.Numerics;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Class for processing series with Int64 Y-values when resampling is required at runtime
    /// </summary>
    /// <typeparam name="TX">The type of the XValue</typeparam>
    internal partial class BuilderOptions<TX> : DatabaseStream
        where TX : IComparable
    {
        /// <summary>
        /// Initiliazes the class
        /// </summary>
        public BuilderOptions() : base()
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
        /// <param name="xValues">Array of X data points</param>
        /// <param name="yValues">Array values from Y</param>
        /// <param name="dataIsSorted"></param>
        /// <param name="dataIsEvenlySpaced"></param>
        /// <param name="dataIsDisplayedAs2d"></param>
        /// <param name="visibleXRange"></param>
        /// <returns>Resampled dataseries</returns>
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
                // Y-values must really be IList<long>; the cast throws otherwise.
                return new DiskList<TX>(pointRange, (IList<TX>) xValues, (IList<long>) yValues, isFifo,
                    isCategoryAxis);
            }

            // Resamplers here
            if (resamplingMode == ResamplingMode.Cluster2D)
            {
                // Cluster2D groups points without using visibleXRange.
                return OverlapConfiguration<TX, long>((IList<TX>) xValues, (IList<long>) yValues, pointRange, viewportWidth,
                    isCategoryAxis);
            }

            if (resamplingMode == ResamplingMode.MinMaxWithUnevenSpacing)
            {
                // The uneven-spacing resampler is the only one given visibleXRange.
                return OverlapConfiguration<TX, long>((IList<TX>) xValues, (IList<long>) yValues, pointRange, viewportWidth,
                    isCategoryAxis, visibleXRange);
            }

            // MinMax and Nyquist resample identically here.
            if (resamplingMode == ResamplingMode.MinMax || resamplingMode == ResamplingMode.Nyquist)
            {
                // Shared by MinMax and Nyquist.
                return PerformMinMaxClustering((IList<TX>) xValues, (IList<long>) yValues, pointRange, viewportWidth,
                    isCategoryAxis);
            }

            if (resamplingMode == ResamplingMode.Max)
            {
                // Keeps the maximum of each group.
                return ProcessMaxim((IList<TX>) xValues, (IList<long>) yValues, pointRange, viewportWidth,
                    isCategoryAxis);
            }

            if (resamplingMode == ResamplingMode.Min)
            {
                // Keeps the minimum of each group.
                return ApplyMinimumConstraint((IList<TX>) xValues, (IList<long>) yValues, pointRange, viewportWidth,
                    isCategoryAxis);
            }

            if (resamplingMode == ResamplingMode.Mid)
            {
                // Keeps a middle value for each group.
                return ProcessSeriesData((IList<TX>) xValues, (IList<long>) yValues, pointRange, viewportWidth,
                    isCategoryAxis);
            }

            // Auto requires a bit of thought
            if (resamplingMode == ResamplingMode.Auto)
            {
                // Dara is displayeds as 2D then use clustering
                if (dataIsDisplayedAs2d == true && dataIsDisplayedAs2d.HasValue)
                {
                    // A 2D display wins over the other hints.
                    return OverlapConfiguration<TX, long>((IList<TX>) xValues, (IList<long>) yValues, pointRange, viewportWidth,
                        isCategoryAxis);
                }

                // Data is evenly spaced and sorted then MinMaxResampler
                if ((dataIsEvenlySpaced == true && dataIsEvenlySpaced.HasValue) || isCategoryAxis)
                {
                    // A category axis is treated as evenly spaced whatever the hint says.
                    return PerformMinMaxClustering((IList<TX>) xValues, (IList<long>) yValues, pointRange, viewportWidth,
                        isCategoryAxis);
                }

                // Data is sorted but unevenly spaced, use efficient MinMaxWithUnevenSpacing
                if (dataIsSorted == true && dataIsSorted.HasValue)
                {
                    // Null hints count as false; only known-sorted data reaches this resampler.
                    return OverlapConfiguration<TX, long>((IList<TX>) xValues, (IList<long>) yValues, pointRange, viewportWidth,
                        isCategoryAxis, visibleXRange);
                }

                // Default behaviour return the existing series
                return new DiskList<TX>(pointRange, (IList<TX>) xValues, (IList<long>) yValues, isFifo, isCategoryAxis);
            }

            // Modes not handled above throw instead of falling back.
            throw new Exception(string.Format("ResamplingMode {0} not supported", resamplingMode));
        }
    }
}
