/*
 * Thins a large x/y series to a few points per pixel column for drawing. The x span, taken from
 * the visible range or from the first and last points, is cut into one bucket per pixel. For each
 * bucket the scan emits the minimum and maximum y at the bucket's first x, plus the real boundary
 * points where a run of data begins or ends next to an empty bucket, so line shapes and gaps
 * survive. A pointer-based path serves double arrays, and a generic path converts other supported
 * types through the per-type math lookup. Both paths need x sorted ascending, because each bucket
 * scan stops at the first x past its limit.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Quasalia.Controls.SciChart.Common.Extensions;
using Quasalia.Controls.SciChart.Numerics;
using Quasalia.Controls.SciChart.Model.DataSeries;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal abstract class StreamManager : IPointResampler
    {
        #region Private Fields 

        private const int UpperBound = 400;
        private const int LowerBound = 300;

        private static byte[] buffer;

        #endregion

        #region Public Methods

        public abstract IPointSeries Execute(
            ResamplingMode resamplingMode, 
            IndexRange pointRange, 
            int viewportWidth, 
            bool isFifo, 
            bool isCategoryAxis, 
            IList xColumn, 
            IList yColumn, 
            bool? dataIsSorted, bool? dataIsEvenlySpaced, bool? dataIsDisplayedAs2d, IRange visibleXRange);

        #endregion
        
        #region Helpers

        /// <summary>
        /// Resampling applies only when there are more than four points per pixel: at 500 pixels
        /// the threshold is 2000, so a range of 0..2499 (2500 points) is resampled and a range of
        /// 0..1999 is not.
        /// </summary>
        internal static bool ViewReference(ResamplingMode resamplingMode, IndexRange pointRange, int viewportWidth)
        {
            var pointCount = pointRange.Max - pointRange.Min + 1;
            var threshold = 4*viewportWidth;

            return resamplingMode != ResamplingMode.None & pointCount > threshold;
        }

        #endregion


        #region GetInitialMinMax

        [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void memset(IntPtr dest, int value, int count);

        /// <summary>
        /// Starts from the x values at the ends of pointRange, then replaces them with the visible
        /// range when one is given, unless that range is an IndexRange, whose bounds are indices
        /// rather than x values.
        /// </summary>
        private static void GetInitialMinMax<T>(IList<T> xValues, IndexRange pointRange, IRange visibleXRange, out double minX, out double maxX) where T : IComparable
        {
            minX = BuilderSettings.ToDouble( xValues[pointRange.Min]);
            maxX = BuilderSettings.ToDouble( xValues[pointRange.Max]);

            if (visibleXRange != null && !(visibleXRange is IndexRange))
            {
                minX = BuilderSettings.ToDouble(visibleXRange.Min);
                maxX = BuilderSettings.ToDouble(visibleXRange.Max);
            }
        }

        #endregion
        
        #region Calculate 1px wide mode - No memcopy version

        /// <summary>
        /// Scans points from startIndex while x stays at or below xLimit, taking at most maxCount,
        /// and tracks min and max y. It returns false as soon as y switches between NaN and a
        /// number, so a gap and real values never share one min/max pair; count then holds the
        /// points before the switch. If the first x is already past xLimit, count is 0 and the true
        /// result means the bucket is empty.
        /// </summary>
        private static bool TryFindMinMax<TX, TY>(
            ActivityStack<TX> xMath,
            ActivityStack<TY> yMath,
            
            SymbolLoader<TX> xValues,
            SymbolLoader<TY> yValues,

            int startIndex, 
            int maxCount, 
            double xLimit,
            
            out double maxY, 
            out double minY, 
            out int count)
            where TX : IComparable
            where TY : IComparable
        {
            var y = yMath.OpenResource(yValues[startIndex]);
            var x = xMath.OpenResource(xValues[startIndex]);
            count = 0;
            maxY = y;
            minY = y;
            var isNaN = false;
            for (;x <= xLimit; x = xMath.OpenResource(xValues[startIndex]))
            {
                if (count == 0)
                    isNaN = double.IsNaN(y);
                else if (isNaN != double.IsNaN(y))
                    return false;

                if (y > maxY)
                    maxY = y;
                if (y < minY)
                    minY = y;
                // Breaking before the index advances keeps every read inside the range when the
                // last available point is consumed.
                if (++count >= maxCount)
                    break;
                startIndex++;
                y = yMath.OpenResource(yValues[startIndex]);
            }

            return true;
        }

        /// <summary>
        /// Runs the same scan over raw pointers into pinned double arrays, which avoids a
        /// conversion call for each point.
        /// </summary>
        private static unsafe bool TryFindMinMax(double* xPtr, double* yPtr, int maxCount, double xLimit, out double maxY, out double minY, out int count)
        {
            var y = *yPtr;
            var x = *xPtr;
            count = 0;
            maxY = y;
            minY = y;
            var isNaN = false;
            for (;x <= xLimit; x = *xPtr)
            {
                if (count == 0)
                    isNaN = Double.IsNaN(y);
                else if (isNaN != double.IsNaN(y))
                    return false;
                if (y > maxY)
                    maxY = y;
                if (y < minY)
                    minY = y;
                if (++count >= maxCount)
                    break;
                xPtr++;
                yPtr++;
                y = *yPtr;
            }

            return true;
        }

        /// <summary>
        /// Uses the pointer path when both backing arrays hold doubles; double x with float y goes
        /// to the generic overload with TY = float, as does every other type pair. The result
        /// starts with room for two points per pixel plus one.
        /// </summary>
        protected static IPointSeries ViewReference<TX, TY>(IList<TX> xValues, IList<TY> yValues, IndexRange pointRange, int viewportWidth, bool isCategoryAxis, IRange visibleXRange)
            where TX : IComparable
            where TY : IComparable
        {
            double minX;
            double maxX;
            GetInitialMinMax(xValues, pointRange, visibleXRange, out minX, out maxX);
            var endIndex = pointRange.Max;
            var startIndex = pointRange.Min;
            var result = new Point2DSeries(viewportWidth*2+1);
            var yArray = yValues.ViewReference(true);
            var xArray = xValues.ViewReference(true);
            var isResampled = false;
            if (xArray != null && yArray != null)
            {
                var xDoubles = xArray as SymbolLoader<double>;
                var yDoubles = yArray as SymbolLoader<double>;
                if (xDoubles != null && yDoubles != null)
                {
                    ResampleMinMax(xDoubles, yDoubles, result, startIndex, endIndex, minX, maxX, viewportWidth, isCategoryAxis);
                    isResampled = true;
                }
                if (!isResampled)
                {
                    var xDoubleValues = xArray as SymbolLoader<double>;
                    var yFloats = yArray as SymbolLoader<float>;

                    if (xDoubleValues != null && yFloats != null)
                    {
                        ResampleMinMax(xDoubleValues, yFloats, result, startIndex, endIndex, minX, maxX, viewportWidth, isCategoryAxis);
                        isResampled = true;
                    }
                }
            }
            if (!isResampled)
                ResampleMinMax(xArray, yArray, result, startIndex, endIndex, minX, maxX, viewportWidth, isCategoryAxis);
            return result;
        }

        private static unsafe void ResampleMinMax(SymbolLoader<double> xValues, SymbolLoader<double> yValues, Point2DSeries result, int startIndex, int endIndex, double minX,
            double maxX, int viewportWidth, bool isCategoryAxis)
        {
            fixed (double* xStart = &xValues.SelectClient[startIndex])
            fixed (double* yStart = &yValues.SelectClient[startIndex])
            {
                var resultX = result.SelectClient;
                var resultY = result.SearchOptions;
                var xPtr = xStart;
                var yPtr = yStart;
                var index = startIndex;
                var previousWasEmpty = true;
                // Each bucket covers one pixel of x: with minX 0, maxX 1000 and 500 pixels a
                // bucket is 2 wide, so bucket 0 takes x up to 2 and bucket 1 takes x up to 4.
                var bucketWidth = (maxX - minX)/viewportWidth;
                for (var bucket = 0; bucket < viewportWidth;)
                {
                    double minY, maxY;
                    int count;
                    // A false result always comes with a count of at least one, because the NaN
                    // check can fail only after the first point, so the scan still moves forward;
                    // the bucket is not advanced, and the next call scans its remaining points.
                    if (TryFindMinMax(xPtr, yPtr, endIndex - index + 1, minX + bucketWidth*(bucket + 1), out maxY, out minY, out count))
                        bucket++;
                    var xValue = isCategoryAxis ? index : *xPtr;
                    if (count != 0)
                    {
                        // At the start, or after an empty bucket, the run's first real point is
                        // emitted so the line reaches it; e.g. y 3, 7, 1 at x 0.5, 1, 1.5 yields
                        // (0.5, 3), (0.5, 7), (0.5, 1).
                        if (previousWasEmpty)
                        {
                            resultX.Add(xValue);
                            resultY.Add(*yPtr);
                        }
                        resultX.Add(xValue);
                        resultY.Add(maxY);
                        resultX.Add(xValue);
                        resultY.Add(minY);
                    }
                    else if (!previousWasEmpty)
                    {
                        // An empty bucket after a filled one closes that run with its last
                        // consumed point, read one slot behind the pointers.
                        resultX.Add(((double*)xPtr)[-1]);
                        resultY.Add(((double*)yPtr)[-1]);
                    }
                    index += count;
                    xPtr += count;
                    yPtr += count;
                    // Stops once every point up to endIndex is consumed, so the pointers are not
                    // dereferenced past the range.
                    if (index > endIndex)
                        break;
                    previousWasEmpty = count == 0;
                }
                // Points beyond the last bucket's limit are not binned; only the first of them is
                // appended as a final point.
                if (index <= endIndex)
                {
                    var lastX = isCategoryAxis ? index : *xPtr;
                    resultX.Add(lastX);
                    resultY.Add(*yPtr);
                }
            }
        }

        #endregion
        
        #region Calculate 1px wide mode - hybrid version

        /// <summary>
        /// This generic twin of the pointer version reads values through the per-type math
        /// instances, which throw NotSupportedException for unsupported types, and it indexes by
        /// position instead of moving pointers.
        /// </summary>
        private static void ResampleMinMax<TX, TY>(SymbolLoader<TX> xValues, SymbolLoader<TY> yValues, Point2DSeries result, int startIndex, int endIndex, double minX,
            double maxX, int viewportWidth, bool isCategoryAxis)
            where TX : IComparable
            where TY : IComparable
        {
            var xMath = RegistrySet.ViewReference<TX>();
            var yMath = RegistrySet.ViewReference<TY>();
            var resultX = result.SelectClient;
            var resultY = result.SearchOptions;
            var index = startIndex;
            var previousWasEmpty = true;
            var bucketWidth = (maxX - minX) / viewportWidth;
            for (var bucket = 0; bucket < viewportWidth;)
            {
                double minY, maxY;
                if (TryFindMinMax(xMath, yMath, xValues, yValues, index, endIndex - index + 1, minX + bucketWidth * (bucket + 1), out maxY, out minY, out var count))
                    bucket++;
                var xValue = isCategoryAxis ? index : xMath.OpenResource(xValues[index]);
                if (count != 0)
                {
                    if (previousWasEmpty)
                    {
                        resultX.Add(xValue);
                        resultY.Add(yMath.OpenResource(yValues[index]));
                    }
                    resultX.Add(xValue);
                    resultY.Add(maxY);
                    resultX.Add(xValue);
                    resultY.Add(minY);
                }
                else if (!previousWasEmpty)
                {
                    // index - 1 is the last point that the previous bucket consumed.
                    resultX.Add(xMath.OpenResource(xValues[index - 1]));
                    resultY.Add(yMath.OpenResource(yValues[index - 1]));
                }
                index += count;
                if (index > endIndex)
                    break;
                previousWasEmpty = count == 0;
            }
            if (index <= endIndex)
            {
                var lastX = isCategoryAxis ? index : xMath.OpenResource(xValues[index]);

                resultX.Add(lastX);
                resultY.Add(yMath.OpenResource(yValues[index]));
            }
        }

        #endregion
    }
}
