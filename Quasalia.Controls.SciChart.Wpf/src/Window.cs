/*
 * Maps between data values and pixel coordinates on a base-10 logarithmic axis. The constructor
 * precomputes log10 of both range ends and the pixels per decade. ViewReference turns a data value
 * into a coordinate and GetDataValue does the reverse. Both pass through the base class's
 * SearchOptions with a direction flag built from the axis orientation and the flip setting.
 * TranslateBy moves the visible range by a pixel distance measured in log space.
 */
using System;
using System.Collections;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal sealed class Window : XmlFileHelper
    {
        private readonly double pixelsPerDecade;
        private readonly double logMax;
        private readonly double logMin;
        /// <summary>
        /// Chosen from min alone: -1 when min is negative, so both range ends and later data values
        /// are negated before Log10.
        /// </summary>
        private readonly double sign;
        private readonly double inverseViewportSize;
        private readonly double viewportDimension;

        public Window(double viewportDimension, double min, double max, XyDirection direction, bool flipCoordinates)
            : this(viewportDimension, min, max, direction == XyDirection.XDirection, true, flipCoordinates, null, false)
        {
        }

        public Window(double viewportDimension, double min, double max, bool isXAxis, bool isPrimaryAxis, bool flipCoordinates, IList categoryValues, bool isPolarAxis)
            : base(XmlFileHelper.DeployToolbar(isXAxis, isPrimaryAxis, flipCoordinates), isPolarAxis, categoryValues)
        {
            this.viewportDimension = viewportDimension;
            sign = min < 0d ? -1d : 1d;
            logMax = Math.Log10(sign * max);
            logMin = Math.Log10(sign * min);
            // Example: a 101-pixel viewport over 1 to 1000 gives logMin 0, logMax 3 and 100 / 3 ≈
            // 33.3 pixels per decade. Needs viewportDimension ≠ 1 and min ≠ max to stay finite.
            pixelsPerDecade = (viewportDimension - 1d) / (logMax - logMin);
            inverseViewportSize = 1d / (this.viewportDimension - 1d);
        }

        /// <summary>
        /// Measures how many decades the pixel distance spans, starting from coordinate 0, and
        /// negates that on an X axis. It adds the result to both log ends, so the new range keeps
        /// its width in decades.
        /// </summary>
        public override DoubleRange TranslateBy(double pixels, DoubleRange inputRange)
        {
            var startValue = GetDataValue(0d);
            var endValue = GetDataValue(pixels);
            var logDelta = Math.Log10(sign * endValue) - Math.Log10(sign * startValue);

            if (IsXAxisCalculator)
            {
                logDelta = -logDelta;
            }

            var min = sign * Math.Pow(10d, logMin + logDelta);
            var max = sign * Math.Pow(10d, logMax + logDelta);
            return new DoubleRange(min, max);
        }

        public override double GetDataValue(double coordinate)
        {
            // Uses the negated flag of the one ViewReference passes to SearchOptions.
            coordinate = SearchOptions(!(IsXAxisCalculator ^ HasFlippedCoordinates), coordinate, viewportDimension);
            // Linear in log space: coordinate 0 gives 10^logMin and coordinate viewportDimension −
            // 1 gives 10^logMax.
            var logValue = (logMax - logMin) * coordinate * inverseViewportSize + logMin;
            return sign * Math.Pow(10d, logValue);
        }

        protected override double ViewReference(double dataValue)
        {
            // Measured down from logMax, so the largest value sits at 0 before SearchOptions
            // applies orientation. Example with the figures above: value 10 gives (3 − 1) × 33.3 ≈
            // 66.7, which is then passed through Component.bpi.
            var coordinate = Component.bpi((logMax - Math.Log10(sign * dataValue)) * pixelsPerDecade);
            return SearchOptions(IsXAxisCalculator ^ HasFlippedCoordinates, coordinate, viewportDimension);
        }
    }
}
