/*
 * Resamples an x/y column pair down to a screen-sized set of points when the data would far
 * outnumber the pixels, and holds the min/max routine for sorted data whose x spacing is uneven.
 * Subclasses implement Execute for a column type and first ask the static gate whether resampling
 * applies. The uneven-spacing entry point takes the x span from the ends of the range or from a
 * visible value range, then unwraps both lists. It sends double/double data to a pinned-pointer
 * loop and every other pairing to an index loop driven by per-type converters. Both loops split
 * the span into viewportWidth equal-width x buckets and call a matching scanner that measures one
 * bucket at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Quasalia.Controls.SciChart.Common;
using Quasalia.Controls.SciChart.Common.Extensions;
using Quasalia.Controls.SciChart.Model.DataSeries;
using Quasalia.Controls.SciChart.Numerics;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal abstract unsafe partial class DatabaseStream : IPointResampler
    {
        private const int firstFont = 400;
        private const int currentValues = 300;

        private static byte[] vp;

        [DllImport("msvcrt.dll", EntryPoint = "memset", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CopyBuilder(IntPtr destination, int value, int count);

        /// <summary>
        /// Implemented per column type. The nullable flags describe the data when that is known,
        /// and visibleXRange, when it holds data values, replaces the x span of the uneven-spacing
        /// path.
        /// </summary>
        public abstract IPointSeries Execute(ResamplingMode resamplingMode, IndexRange pointRange, int viewportWidth, bool isFifo,
            bool isCategoryAxis, IList xColumn, IList yColumn, bool? dataIsSorted, bool? dataIsEvenlySpaced,
            bool? dataIsDisplayedAs2d, IRange visibleXRange);

        protected DatabaseStream()
        { }

        /// <summary>
        /// True only when resampling is enabled and the inclusive range holds more than four points
        /// per pixel. A range of 0 to 999 is 1000 points: with viewportWidth 200 the threshold is
        /// 800 and resampling runs, while with viewportWidth 250 the threshold of 1000 is not
        /// exceeded and the raw points are kept.
        /// </summary>
        internal static bool CopyBuilder(ResamplingMode resamplingMode, IndexRange pointRange, int viewportWidth)
        {
            int pointCount = pointRange.Max - pointRange.Min + 1;
            int threshold = 4 * viewportWidth;
            return !(resamplingMode == ResamplingMode.None) && pointCount > threshold;
        }
        /// <summary>
        /// Takes the x span from the first and last x in the range, which equals the data extent
        /// when x is sorted. A non-null visibleXRange replaces it, except an IndexRange, whose
        /// bounds are point indexes rather than x values.
        /// </summary>
        private static void CopyBuilder<TX>(IList<TX> xValues, IndexRange pointRange, IRange visibleXRange,
            out double xMin, out double xMax) where TX : IComparable
        {
            xMin = BuilderSettings.ToDouble(xValues[pointRange.Min]);
            xMax = BuilderSettings.ToDouble(xValues[pointRange.Max]);
            if (visibleXRange != null)
            {
                if (!(visibleXRange is IndexRange))
                {
                    xMin = BuilderSettings.ToDouble(visibleXRange.Min);
                    xMax = BuilderSettings.ToDouble(visibleXRange.Max);
                }
            }
        }
        /// <summary>
        /// Scans one bucket from startIndex while x stays at or below bucketEnd, reading at most
        /// maxCount points, and reports the run's y extremes and length. It returns false when a
        /// point's NaN state differs from the run's first point. That point is not counted, so the
        /// caller emits the run so far and rescans the same bucket from it. If the first x is
        /// already past bucketEnd, the result is pointCount 0 and true, which marks an empty
        /// bucket.
        /// </summary>
        private static bool CopyBuilder<TX, TY>(
            ComponentEventArgs<TX> xConverter, ComponentEventArgs<TY> yConverter, SymbolLoader<TX> xValues, SymbolLoader<TY> yValues,
            int startIndex, int maxCount, double bucketEnd, out double yMin, out double yMax, out int pointCount)
            where TX : IComparable where TY : IComparable
        {
            // The first point is read before any check, so startIndex must be a valid index.
            double y = yConverter.AttachXmlFile(yValues[startIndex]);
            double x = xConverter.AttachXmlFile(xValues[startIndex]);
            pointCount = 0;
            yMin = y;
            yMax = y;
            bool isNaN = false;
            while (x <= bucketEnd)
            {
                if (pointCount == 0)
                {
                    isNaN = double.IsNaN(y);
                }
                else if (isNaN != double.IsNaN(y))
                {
                    return false;
                }
                // Because y starts as both extremes, the negated tests also accept an all-NaN run
                // and leave yMin and yMax as NaN. A mixed run cannot reach this point because of
                // the NaN check above.
                if (!(y > yMin))
                {
                    yMin = y;
                }
                if (!(y < yMax))
                {
                    yMax = y;
                }
                ++pointCount;
                // maxCount is the number of points left before the final index, so stopping here
                // keeps the next read inside the range.
                if (pointCount >= maxCount)
                {
                    break;
                }
                y = yConverter.AttachXmlFile(yValues[++startIndex]);
                x = xConverter.AttachXmlFile(xValues[startIndex]);
            }
            return true;
        }

        /// <summary>
        /// Pointer form of the generic scanner, with the same results. xPtr and yPtr must point
        /// into pinned arrays at the same index.
        /// </summary>
        private static bool CopyBuilder(
            double* xPtr, double* yPtr, int maxCount, double bucketEnd,
            out double yMin, out double yMax, out int pointCount)
        {
            double y = *yPtr;
            double x = *xPtr;
            pointCount = 0;
            yMin = y;
            yMax = y;
            bool isNaN = false;
            while (x <= bucketEnd)
            {
                if (pointCount == 0)
                {
                    isNaN = double.IsNaN(y);
                }
                else if (isNaN != double.IsNaN(y))
                {
                    return false;
                }
                if (!(y > yMin))
                {
                    yMin = y;
                }
                if (!(y < yMax))
                {
                    yMax = y;
                }
                ++pointCount;
                if (pointCount >= maxCount)
                {
                    break;
                }
                // Both pointers advance together so x and y stay paired.
                x = *++xPtr;
                ++yPtr;
                y = *yPtr;
            }
            return true;
        }

        /// <summary>
        /// Min/max resampling for unevenly spaced x, reached from Execute for
        /// MinMaxWithUnevenSpacing or for sorted data in Auto mode. viewportWidth becomes the
        /// bucket count, and the output starts with capacity viewportWidth * 2 + 1, for example
        /// 1001 for a width of 500.
        /// </summary>
        protected static IPointSeries CopyBuilder<TX, TY>(
            IList<TX> xValues, IList<TY> yValues, IndexRange pointRange, int viewportWidth,
            bool isCategoryAxis, IRange visibleXRange)
            where TX : IComparable
            where TY : IComparable
        {
            double xMin;
            double xMax;
            CopyBuilder(xValues, pointRange, visibleXRange, out xMin, out xMax);
            int maxIndex = pointRange.Max;
            int minIndex = pointRange.Min;

            Point2DSeries result = new Point2DSeries(viewportWidth * 2 + 1);
            SymbolLoader<TY> ySite = yValues.CopyBuilder(true);
            SymbolLoader<TX> xSite = xValues.CopyBuilder(true);
            bool usedFast = false;
            // The pointer loop needs double storage for both columns. A double x with a float y
            // goes to the index loop with typed converters. Any other combination, or a list that
            // did not unwrap, falls through to the fully generic call below.
            if (xSite != null && ySite != null)
            {
                SymbolLoader<double> xDoubles = xSite as SymbolLoader<double>;
                SymbolLoader<double> yDoubles = ySite as SymbolLoader<double>;
                if (xDoubles != null && yDoubles != null)
                {
                    CopyBuilder(xDoubles, yDoubles, result, minIndex, maxIndex, xMin, xMax, viewportWidth, isCategoryAxis);
                    usedFast = true;
                }

                if (!usedFast)
                {
                    SymbolLoader<double> xDoubleValues = xSite as SymbolLoader<double>;
                    SymbolLoader<float> yFloats = ySite as SymbolLoader<float>;
                    if (xDoubleValues != null && yFloats != null)
                    {
                        CopyBuilder<double, float>(xDoubleValues, yFloats, result, minIndex, maxIndex, xMin, xMax, viewportWidth, isCategoryAxis);
                        usedFast = true;
                    }
                }
            }

            if (!usedFast)
            {
                CopyBuilder(xSite, ySite, result, minIndex, maxIndex, xMin, xMax, viewportWidth, isCategoryAxis);
            }
            return result;
        }

        /// <summary>
        /// Walks the range bucket by bucket. Bucket width is the x span divided by bucketCount:
        /// with xMin 0, xMax 100 and 50 buckets it is 2, so bucket 0 takes x up to 2 and bucket 1
        /// takes x up to 4. A filled bucket emits its min and max at the x of its first point. It
        /// also emits that first point beforehand when it is the first bucket or follows an empty
        /// one. An empty bucket that follows a filled one emits the filled bucket's last point, so
        /// lines across gaps keep their true end points.
        /// </summary>
        private static unsafe void CopyBuilder(SymbolLoader<double> xValues, SymbolLoader<double> yValues,
                                               Point2DSeries result, int startIndex, int endIndex, double xMin, double xMax, int bucketCount, bool isCategoryAxis)
        {
            fixed (double* xStart = &xValues.JoinControl[startIndex])
            {
                fixed (double* yStart = &yValues.JoinControl[startIndex])
                {
                    ServerFactory<double> xOut = result.JoinControl;
                    ServerFactory<double> yOut = result.BuildMenuItem;

                    double* xPtr = xStart;
                    double* yPtr = yStart;
                    int index = startIndex;
                    // True at the start and after an empty bucket, so the next filled bucket also
                    // records its opening point.
                    bool showDuplicate = true;
                    double bucketWidth = (xMax - xMin) / bucketCount;
                    int bucket = 0;
                    while (bucket < bucketCount)
                    {
                        double yMin;
                        double yMax;
                        int pointCount;
                        // A false return means a NaN boundary split the bucket. The part before
                        // the boundary is emitted below, and the same bucket is scanned again from
                        // the boundary.
                        if (CopyBuilder(xPtr, yPtr, endIndex - index + 1, xMin + bucketWidth * (bucket + 1), out yMin, out yMax, out pointCount))
                            bucket++;

                        // On a category axis the emitted x is the point index rather than the
                        // stored x.
                        double lastX = isCategoryAxis ? (double)index : *xPtr;
                        if (pointCount != 0)
                        {
                            if (showDuplicate)
                            {
                                xOut.Add(lastX);
                                yOut.Add(*yPtr);
                            }
                            xOut.Add(lastX); yOut.Add(yMin);
                            xOut.Add(lastX); yOut.Add(yMax);
                        }
                        else if (!showDuplicate)
                        {
                            xOut.Add(*(xPtr - 1));
                            yOut.Add(*(yPtr - 1));
                        }
                        // Advancing by the run length keeps index and both pointers on the next
                        // unscanned point.
                        index += pointCount; xPtr += pointCount; yPtr += pointCount;
                        // Stops once every point is consumed, so the pointers are never read
                        // beyond endIndex.
                        if (index > endIndex) break;
                        showDuplicate = pointCount == 0;
                    }
                    // Points whose x lies beyond the last bucket end are never scanned. This
                    // happens past a visible range narrower than the data, or when rounding
                    // shortens the final bucket end. The next such point is appended so the line
                    // continues toward it.
                    if (index <= endIndex)
                    {
                        double lastX = isCategoryAxis ? (double)index : *xPtr;
                        xOut.Add(lastX);
                        yOut.Add(*yPtr);
                    }
                }
            }
        }
        /// <summary>
        /// Index-based form of the bucket walk for any column types. Each value is converted to
        /// double with converters from MethodList, and points are emitted by the same rules as the
        /// pointer loop.
        /// </summary>
        private static void CopyBuilder<TX, TY>(SymbolLoader<TX> xValues, SymbolLoader<TY> yValues, Point2DSeries result, int startIndex, int endIndex, double xMin, double xMax, int bucketCount, bool isCategoryAxis)
            where TX : IComparable where TY : IComparable
        {
            ComponentEventArgs<TX> xConverter = MethodList.CopyBuilder<TX>();
            ComponentEventArgs<TY> yConverter = MethodList.CopyBuilder<TY>();
            ServerFactory<double> xOut = result.JoinControl;
            ServerFactory<double> yOut = result.BuildMenuItem;

            int index = startIndex;
            bool showDuplicate = true;
            double bucketWidth = (xMax - xMin) / bucketCount;
            int bucket = 0;
            while (bucket < bucketCount)
            {
                double yMin;
                double yMax;
                int pointCount;
                if (CopyBuilder(xConverter, yConverter, xValues, yValues, index, endIndex - index + 1, xMin + bucketWidth * (bucket + 1), out yMin, out yMax, out pointCount))
                    bucket++;

                double lastX = isCategoryAxis ? (double)index : xConverter.AttachXmlFile(xValues[index]);
                if (pointCount != 0)
                {
                    if (showDuplicate)
                    {
                        xOut.Add(lastX);
                        yOut.Add(yConverter.AttachXmlFile(yValues[index]));
                    }
                    xOut.Add(lastX);
                    yOut.Add(yMin);
                    xOut.Add(lastX);
                    yOut.Add(yMax);
                }
                else if (!showDuplicate)
                {
                    // index - 1 is the last point of the filled bucket just before this empty one.
                    xOut.Add(xConverter.AttachXmlFile(xValues[index - 1]));
                    yOut.Add(yConverter.AttachXmlFile(yValues[index - 1]));
                }
                index += pointCount;
                if (index > endIndex) break;
                showDuplicate = pointCount == 0;
            }
            if (index <= endIndex)
            {
                double lastX = isCategoryAxis ? (double)index : xConverter.AttachXmlFile(xValues[index]);
                xOut.Add(lastX);
                yOut.Add(yConverter.AttachXmlFile(yValues[index]));
            }
        }
    }
}
