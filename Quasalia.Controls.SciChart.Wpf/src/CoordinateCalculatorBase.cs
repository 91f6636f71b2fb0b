using System;
using System.Collections;
using Quasalia.Controls.SciChart.Common.Extensions;
using Quasalia.Controls.SciChart.Numerics.CoordinateCalculators;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// <para>Provides common coordinate calculator functionality. This should be used when implementing coordinate calculators for axes</para>
    /// <para>If you want to provide an alternative coordinate calculator then derive from this</para>
    /// </summary>
    internal abstract class CoordinateCalculatorBase : ICoordinateCalculator<double>
    {
        /// <summary>
        /// Gets or sets a value indicating whether parentAxis is a category axis
        /// </summary>
        public bool IsCategoryAxisCalculator { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether parentAxis is a logarithmic axis
        /// </summary>
        public bool IsLogarithmicAxisCalculator { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the axis being calculated with this instance is horizontal
        /// </summary>
        public bool IsHorizontalAxisCalculator { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether parentAxis is a X or Y axis. False means a Y-Axis is being calculated. 
        /// </summary>
        public bool IsXAxisCalculator { get; private set; }

        /// <summary>
        /// Gets or sets a value for coordinates offset (Axis.GrowBy basically)
        /// </summary>
        public double CoordinatesOffset { get; internal set; }

        /// <summary>
        /// Gets or sets a property which indicates the polarity of the axis. E.g. AxisAlignment.Right or AxisAlignment.Top (true) means polarity is upwards. 
        /// </summary>
        public bool HasFlippedCoordinates { get; private set; }

        /// <summary> 
        /// Gets the base X values used to transform between indices and data values
        /// </summary>
        protected IList BaseXValues { get; private set; }

        /// <summary>
        /// Gets or sets, returns true if BaseXValues is sorted
        /// </summary>
        protected bool IsBaseXValuesSorted { get; private set; }

        /// <summary>
        /// Abstract method to get datavalue, given the specified pixel coordinate. Implemented by children of coordinates provider
        /// </summary>
        /// <param name="pixelCoordinate">The pixel coordinate.</param>
        /// <returns>datavalue in logical units for the given input pixelCoordinate</returns>
        public abstract double GetDataValue(double pixelCoordinate);

        /// <summary>
        /// Abstract method to get screen coordinate, given the specified datavalue. Implemented by children of coordinates provider
        /// </summary>
        /// <param name="dataValue">The data value.</param>
        /// <returns>Coordinate value in pixels for the given input datavalue</returns>
        protected abstract double GetCoordinateCore(double dataValue);

        /// <summary>
        /// Protected constructor, creates a new instance of the <see cref="CoordinateCalculatorBase"/> class
        /// </summary>
        protected CoordinateCalculatorBase(AssemblyStream axisFlags, bool isBaseXValuesSorted, IList baseXValues)
        {
            // Each flag is read independently, so any combination passed by derived calculators is
            // kept as given; IsYAxis is not stored and only shows as IsXAxisCalculator being
            // false.
            IsCategoryAxisCalculator = axisFlags.HasFlag(AssemblyStream.IsCategoryAxis);
            IsLogarithmicAxisCalculator = axisFlags.HasFlag(AssemblyStream.IsLogarithmicAxis);
            IsXAxisCalculator = axisFlags.HasFlag(AssemblyStream.IsXAxis);
            IsHorizontalAxisCalculator = axisFlags.HasFlag(AssemblyStream.IsHorizontalAxis);
            HasFlippedCoordinates = axisFlags.HasFlag(AssemblyStream.FlippedCoordinates);
            IsBaseXValuesSorted = isBaseXValuesSorted;
            BaseXValues = baseXValues;
        }

        /// <summary>
        /// Gets the coordinate of the datavalue.
        /// <para>Converts from DateTime dataValue -> double dataValue. Override to provide bespoke functionality</para>
        /// </summary>
        public virtual double GetCoordinate(DateTime dataValue)
        {
            // DateTime values are mapped onto the double axis by their tick count, so a date axis
            // works in the same units as DateTime.Ticks.
            return GetCoordinate((double) dataValue.Ticks);
        }

        /// <summary>
        /// Gets the coordinate of the datavalue.
        /// <para>calls abstract GetCoordinateCore. Children of this class implement GetCoordinateCore which converts datavalue into a pixel coordinate</para>
        /// </summary>
        /// <param name="dataValue">The datavalue to convert</param>
        /// <returns>converted result</returns>
        public double GetCoordinate(double dataValue)
        {
            // CoordinatesOffset is added after the derived calculation, so every GetCoordinateCore
            // implementation returns an unshifted value and the shift is applied once here.
            return GetCoordinateCore(dataValue) + CoordinatesOffset;
        }

        /// <summary>
        /// Translates the specified inputRange by the pixels amount
        /// </summary>
        public virtual DoubleRange TranslateBy(double pixels, DoubleRange inputRange)
        {
            // Converting both 0 and the pixel amount to data values gives a delta in data units
            // that also holds for non-linear or offset mappings, rather than scaling the pixels
            // directly.
            var cropY0 = GetDataValue(0.0);
            var cropDY = GetDataValue(pixels);

            var deltaDataValue = cropDY - cropY0; // Find the delta in units by converting the pixels to axis data values

            // X and Y move in opposite senses relative to pixel direction, so only the X case
            // negates the delta; changing this reverses panning on one axis.
            if (IsXAxisCalculator)
            {
                deltaDataValue = -deltaDataValue; // Flip the coordinate if we are doing X-Axis
            }

            // Calc the new range min and max
            var rangeMin = BuilderSettings.ToDouble(inputRange.Min) + deltaDataValue;
            // Both ends move by the same delta, so the range width in data units is unchanged by
            // translation.
            var rangeMax = BuilderSettings.ToDouble(inputRange.Max) + deltaDataValue;

            // Return the result
            return new DoubleRange(rangeMin, rangeMax);
        }

        /// <summary>
        /// Translates the specified inputRange by a percentage
        /// </summary>
        /// <param name="minFraction">The minimum fraction.</param>
        /// <param name="maxFraction">The maximum fraction.</param>
        /// <param name="inputRange">The input range</param>
        /// <returns>The resulting range after the Translation</returns>
        public virtual DoubleRange TranslateBy(double minFraction, double maxFraction, IRange inputRange)
        {
            // The input range is cloned first so the caller's range is not modified by the
            // percentage translation.
            var result = DialogType.CopyBuilder((IRange) inputRange.Clone(), minFraction, maxFraction, IsLogarithmicAxisCalculator);
            return result.AsDoubleRange();
        }

        /// <summary>
        /// Given the index, gets the data value 
        /// </summary>
        public virtual IComparable TransformIndexToData(int index)
        {
            // The index is clamped to the first and last element, so out-of-range indices return
            // an end value instead of throwing; an empty BaseXValues gives a bound of -1 and this
            // indexing then fails.
            index = MathUtil.Clamp(index, 0, BaseXValues.Count - 1);
            return (IComparable) BaseXValues[index];
        }

        public virtual int TransformDataToIndex(IComparable dataValue)
        {
            // Data to index always uses nearest-match search, so a value between two base X values
            // maps to the closer index.
            return FindIndex(dataValue, SearchMode.Nearest);
        }

        protected int FindIndex(IComparable dataValue, SearchMode searchMode)
        {
            // When the check on BaseXValues fails, the value is converted to the runtime type of
            // the first element so the search compares like with like.
            if (!EnumerableExtensions.CopyBuilder(BaseXValues))
            {
                dataValue = PageEditor.CopyBuilder(BuilderSettings.ToDouble(dataValue), BaseXValues[0].GetType());
            }

            // The sorted flag set at construction decides which search FindIndex uses, so it must
            // match the actual order of BaseXValues.
            return EnumerableExtensions.FindIndex(BaseXValues, IsBaseXValuesSorted, dataValue, searchMode);
        }

        protected static double FlipCoordinate(bool flipCoordinates, double coordinate, double viewportDimension)
        {
            // The minus one maps coordinate 0 to viewportDimension - 1, the last pixel. For a
            // viewport of 100, 0 becomes 99 and 99 becomes 0.
            if (!flipCoordinates)
            {
                return coordinate;
            }
            // Reverse logic or polarity. We use (max - value)
            return viewportDimension - coordinate - 1.0;
        }

        protected static AssemblyStream GetCategoryAxisFlags(bool isHorizontalAxis)
        {
            // Category axes are always built as X axes and never flipped here, only the
            // orientation varies.
            return GetAxisFlags(true, isHorizontalAxis, false) | AssemblyStream.IsCategoryAxis;
        }

        protected static AssemblyStream GetAxisFlags(bool isXAxis, bool isHorizontalAxis, bool hasFlippedCoordinates)
        {
            // Exactly one of IsXAxis or IsYAxis is set; orientation and flipping are then added as
            // independent bits.
            var result = isXAxis ? AssemblyStream.IsXAxis : AssemblyStream.IsYAxis;
            result = isHorizontalAxis ? result | AssemblyStream.IsHorizontalAxis : result;
            return hasFlippedCoordinates ? result | AssemblyStream.FlippedCoordinates : result;
        }

        protected static AssemblyStream GetLogarithmicAxisFlags(bool isXAxis, bool isHorizontalAxis, bool hasFlippedCoordinates)
        {
            return GetAxisFlags(isXAxis, isHorizontalAxis, hasFlippedCoordinates) | AssemblyStream.IsLogarithmicAxis;
        }
    }
}
