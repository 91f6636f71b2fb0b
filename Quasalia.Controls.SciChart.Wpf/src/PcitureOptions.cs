/*
 * Maps between data values and pixels on a log10 axis. The constructor stores the log of each
 * bound and the pixels per decade. PointToxds and GetDataValue convert in each direction, and
 * TranslateBy shifts the visible range by a pixel distance.
 */
using System;
using System.Collections;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Defines a coordinate calculator which converts between data values and pixel coordinates on a logarithmic axis
    /// </summary>
    internal sealed class PcitureOptions : MenuItemScope
    {
        private readonly double _scale;
        private readonly double _logMax;
        private readonly double _logMin;
        private readonly double _sign;
        private readonly double _inverseDimension;
        private readonly double _dimension;

        /// <summary>
        /// Chains with isHorizontal true, no base X-values and no category axis.
        /// </summary>
        public PcitureOptions(double dimension, double min, double max, XyDirection xyDirection, bool flipValues) : this(dimension, min, max, xyDirection == XyDirection.XDirection, true, flipValues, null, false)
        {
        }

        public PcitureOptions(double dimension, double min, double max, bool isXAxis, bool isHorizontal, bool flipCoordinates, IList baseXValues, bool isCategoryAxis) : base(MenuItemScope.ResolveDirection(isXAxis, isHorizontal, flipCoordinates), isCategoryAxis, baseXValues)
        {
            _dimension = dimension;
            // A negative min flips the sign of both bounds so that their logarithms are defined;
            // the sign is restored on output.
            _sign = min < 0 ? -1 : 1;
            _logMax = Math.Log10(_sign * max);
            _logMin = Math.Log10(_sign * min);
            // Pixels per decade: a dimension of 301 over 1..1000 gives 300 / 3 = 100.
            _scale = (dimension - 1) / (_logMax - _logMin);
            _inverseDimension = 1 / (_dimension - 1);
        }

        public override DoubleRange TranslateBy(double pixels, DoubleRange inputRange)
        {
            var x0 = GetDataValue(0.0);
            var x1 = GetDataValue(pixels);
            // The pixel shift expressed in decades, so panning keeps the range's width in decades.
            var xIncrement = Math.Log10(_sign * x1) - Math.Log10(_sign * x0);

            // X-axis calculators invert the direction of the shift.
            if (IsXAxisCalculator) xIncrement = -xIncrement;

            var min = _sign * Math.Pow(10, _logMin + xIncrement);
            var max = _sign * Math.Pow(10, _logMax + xIncrement);

            return new DoubleRange(min, max);
        }

        public override double GetDataValue(double coordinate)
        {
            coordinate = MenuItemScope.MatchCollection(!(IsXAxisCalculator ^ HasFlippedCoordinates), coordinate, _dimension);
            // Example with a dimension of 301 over 1..1000: after MatchCollection, a coordinate of
            // 100 gives pow 1, so the value is 10.
            var pow = (_logMax - _logMin)*coordinate*_inverseDimension + _logMin;

            // _sign is reapplied so a negative range comes back as negative values.
            return _sign * Math.Pow(10, pow);
        }

        /// <summary>
        /// Calculates the Coordinate
        /// </summary>
        /// <param name="dataValue">The data-value to calculate from</param>
        /// <returns>The Coordinate in Pixels</returns>
        protected override double PointToxds(double dataValue)
        {
            // Measured down from the top decade: value 10 gives (3 - 1) * 100 = 200 pixels before
            // orientation is applied.
            var xPixels = PackageContext.ClampCoordinate((_logMax - Math.Log10(_sign*dataValue))*_scale);
            // Uses the opposite orientation flag from GetDataValue, because this formula counts
            // from the max while GetDataValue counts from the min.
            return MenuItemScope.MatchCollection(IsXAxisCalculator ^ HasFlippedCoordinates, xPixels, _dimension);
        }
    }
}
