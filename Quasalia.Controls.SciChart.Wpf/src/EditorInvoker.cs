/*
 * Maps data values linearly onto pixel coordinates across a viewport of viewportDimension pixels,
 * and maps coordinates back to data values. The short constructors derive the axis flags from an
 * XyDirection, where XDirection makes the axis both an x axis and horizontal. They pass these
 * flags, with the flip setting, to the MenuItemScope base. The forward map measures from
 * visibleMax and the inverse from visibleMin, and each goes through the base's BuildMenuItem
 * helper with opposite flip flags.
 */
using System.Collections;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal sealed class EditorInvoker : MenuItemScope
    {
        private readonly double viewportDimension;
        private readonly double visibleMin;
        private readonly double visibleMax;
        private double scale;

        private readonly double inverseDimension;

        public EditorInvoker(double viewportDimension, double visibleMin, double visibleMax, XyDirection direction, bool hasFlippedCoordinates) :
            this(viewportDimension, visibleMin, visibleMax, direction, hasFlippedCoordinates, null, false) { }

        public EditorInvoker(double viewportDimension, double visibleMin, double visibleMax, XyDirection direction,
                                bool hasFlippedCoordinates, IList baseValues, bool isCategory) :
            this(viewportDimension, visibleMin, visibleMax, direction == XyDirection.XDirection,
                 direction == XyDirection.XDirection, hasFlippedCoordinates, baseValues, isCategory) { }

        public EditorInvoker(double viewportDimension, double visibleMin, double visibleMax, bool isXAxis,
                            bool isHorizontal, bool hasFlippedCoordinates, IList baseValues, bool isCategory) :
            base(MenuItemScope.ShowOptions(isXAxis, isHorizontal, hasFlippedCoordinates), isCategory, baseValues)
        {
            this.viewportDimension = viewportDimension;
            this.visibleMin = visibleMin;
            this.visibleMax = visibleMax;

            // Pixels per data unit, counted over dimension - 1 pixel steps: a 101-pixel viewport
            // showing 0 to 50 gives 100 / 50 = 2. A zero-width visible range makes the scale
            // infinite or NaN.
            this.scale = (this.viewportDimension - 1d) / (this.visibleMax - this.visibleMin);
            this.inverseDimension = 1d / (this.viewportDimension - 1d);
        }

        protected override double CopyBuilder(double dataValue)
        {
            // With the example scale of 2, a data value of 10 gives (50 - 10) * 2 = 80 before the
            // flip helper is applied.
            double coordinate = (visibleMax - dataValue) * scale;
            bool flip = IsXAxisCalculator ^ HasFlippedCoordinates;
            return MenuItemScope.BuildMenuItem(flip, coordinate, this.viewportDimension);
        }

        public override double GetDataValue(double coordinate)
        {
            coordinate = MenuItemScope.BuildMenuItem(!(IsXAxisCalculator ^ HasFlippedCoordinates), coordinate, viewportDimension);
            // Inverts the linear map without using the stored scale: coordinate 20, with a range
            // of 0 to 50 and 101 pixels, gives 50 * 20 / 100 + 0 = 10.
            double dataValue = ((visibleMax - visibleMin) * coordinate * inverseDimension) + visibleMin;
            return dataValue;
        }

        /// <summary>
        /// Exposes the scale for adjustment. Setting it changes only the data-to-coordinate
        /// direction, since GetDataValue uses inverseDimension and the visible range instead.
        /// </summary>
        public double BuildMenuItem
        {
            get { return scale; }
            set { scale = value; }
        }
    }
}
