using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class DoubleHelper
    {
        #region Double

        /// <summary>
        /// Determines whether the specified a value is valid i.e. not NaN, Infinity, Double.MaxValue or Double.MinValue
        /// </summary>
        /// <param name="value">The value.</param>
        internal static Boolean IsRealNumber(this Double value)
        {
            // Double.MaxValue and MinValue are treated as unset markers as well as NaN and
            // infinities.
            return !Double.IsNaN(value) && !Double.IsInfinity(value) && !Double.MaxValue.Equals(value) && !Double.MinValue.Equals(value);
        }

        /// <summary>
        /// Returns a value indicating whether the specified number evaluates to not a number (<see cref="F:System.Double.NaN"/>).
        /// </summary>
        /// <param name="value">A double-precision floating-point number.</param>
        /// <returns>true if <paramref name="value"/> evaluates to <see cref="F:System.Double.NaN"/>; otherwise, false.</returns>
        internal static Boolean IsNotANumber(this double value)
        {
            // NaN is the only double not equal to itself, so this is true only for NaN.
            return value != value;
        }

        /// <summary>
        /// Rounds the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        internal static Double RoundOff(this Double value)
        {
            // Math.Round with no mode rounds halves to even, e.g. 2.5 becomes 2.
            return Math.Round(value);
        }

        /// <summary>
        /// Rounds using the MidpointRounding.ToEven or MidpointRounding.AwayFromZero strategy
        /// </summary>
        internal static Double RoundOff(this double value, MidpointRounding mode)
        {
            return RoundOff(value, 0, mode);
        }

        /// <summary>
        /// Rounds with a specified number of decimals places, using the MidpointRounding.ToEven or MidpointRounding.AwayFromZero strategy
        /// </summary>
        internal static Double RoundOff(this double value, Int32 decimals, MidpointRounding mode)
        {
            switch (mode)
            {
                case MidpointRounding.ToEven:
                    return Math.Round(value, decimals);
                default:
                    var factor = Convert.ToDecimal(Math.Pow(10, decimals));
                    var sign = Math.Sign(value);
                    // The value goes through decimal, so magnitudes beyond decimal's range, NaN or
                    // infinity throw on the cast.
                    return (double) (decimal.Truncate((decimal) value * factor + 0.5M * sign) / factor);
            }
        }

        /// <summary>
        /// Returns a new date value from the value as a double, representing the number of ticks
        /// </summary>
        /// <param name="ticks">The <see cref="DateTime.Ticks"/> value</param>
        internal static DateTime ToDateTime(this double ticks)
        {
            // The double is truncated to a long before clamping, so fractional ticks are dropped
            // and out-of-range values end at the DateTime limits.
            var rawTicks = (long) ticks;
            long clippedTicks = MathUtil.Clamp(rawTicks, DateTime.MinValue.Ticks, DateTime.MaxValue.Ticks);
            return new DateTime(clippedTicks);
        }

        /// <summary>
        /// Converts a double to a value which lies within the Int32 range to prevent OverflowExceptions when casting double to int
        /// </summary>
        internal static Double ClipToInt32(this double value)
        {
            // Values are clamped to Int32 bounds; NaN fails both checks and is returned unchanged.
            if (value > Int32.MaxValue)
            {
                return Int32.MaxValue;
            }
            if (value < Int32.MinValue)
            {
                return Int32.MinValue;
            }
            return value;
        }

        #endregion

    }

}
