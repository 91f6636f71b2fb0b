using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Contains some math methods.
    /// </summary>
    internal static class MathUtil
    {
        /// <summary>
        /// Coefficient to check numbers to zero.
        /// </summary>
        private const double ZeroTolerance = 1e-15;

        /// <summary>
        /// Gets equal or greater number to given value that is a multiplier of given divider.
        /// </summary>
        /// <param name="value">The number to compute a multipler according to.</param>
        /// <param name="divider">The multiplier to compute a result according to.</param>
        /// <returns>Equal or greater number to given value that is a multiplier of given divider.</returns>
        internal static double RoundUp(double value, double divider)
        {
            // A divider of zero gives NaN or infinity. For example, RoundUp(7, 3) = ceil(2.33) * 3
            // = 9.
            return System.Math.Ceiling(value / divider) * divider;
        }

        /// <summary>
        /// Gets equal or lesser number to given value that is a multiplier of given divider.
        /// </summary>
        /// <param name="value">The number to compute a multipler according to.</param>
        /// <param name="divider">The multiplier to compute a result according to.</param>
        /// <returns>Equal or lesser number to given value that is a multiplier of given divider.</returns>
        internal static double RoundDown(double value, double divider)
        {
            // For example, RoundDown(-7, 3) = floor(-2.33) * 3 = -9, which rounds toward negative
            // infinity.
            return System.Math.Floor(value / divider) * divider;
        }

        /// <summary>
        /// Checks that the given value is the multipler of the given number.
        /// </summary>
        /// <param name="value">Number to be checked as a multipler of <paramref name="divider"/>.</param>
        /// <param name="divider">The divider number.</param>
        /// <returns>
        /// <see langword="true"/> if the given value is the multipler of the given number; otherwise, <see langword="false"/>.
        /// </returns>
        internal static bool IsMultipleOf(double value, double divider)
        {
            // Rounding to 15 decimals first removes tiny floating-point noise before the ratio is
            // tested.
            value = System.Math.Round(value, 15);
            // A divider close to zero never counts as a divisor, which avoids dividing by it.
            if ((System.Math.Abs(divider - 0.0) < MathUtil.ZeroTolerance))
            {
                return false;
            }

            var div = System.Math.Abs(value / divider);
            // The tolerance grows with the size of the ratio, so large quotients are still
            // accepted despite rounding error in the last digits.
            var eps = MathUtil.ZeroTolerance * div;
            return System.Math.Abs(div - System.Math.Round(div)) <= eps;
        }

        /// <summary>
        /// Transposes the given reference instances.
        /// </summary>
        /// <param name="first">A reference instance to be transposed.</param>
        /// <param name="second">A reference instance to be transposed.</param>
        public static void Swap(ref int first, ref int second)
        {
            var temp = second;
            second = first;
            first = temp;
        }

        /// <summary>
        /// Transposes the given reference instances.
        /// </summary>
        /// <param name="first">A reference instance to be transposed.</param>
        /// <param name="second">A reference instance to be transposed.</param>
        public static void Swap(ref long first, ref long second)
        {
            var temp = second;
            second = first;
            first = temp;
        }

        /// <summary>
        /// Transposes the given reference instances.
        /// </summary>
        /// <param name="first">A reference instance to be transposed.</param>
        /// <param name="second">A reference instance to be transposed.</param>
        public static void Swap(ref double first, ref double second)
        {
            var temp = second;
            second = first;
            first = temp;
        }

        /// <summary>
        /// Transposes the given reference instances.
        /// </summary>
        /// <param name="first">A reference instance to be transposed.</param>
        /// <param name="second">A reference instance to be transposed.</param>
        public static void Swap(ref float first, ref float second)
        {
            var temp = second;
            second = first;
            first = temp;
        }

        /// <summary>
        /// Transposes the given reference instances respecting values order.
        /// </summary>
        /// <param name="x1">A reference instance to be transposed.</param>
        /// <param name="x2">A reference instance to be transposed.</param>
        /// <param name="y1">A reference instance to be transposed.</param>
        /// <param name="y2">A reference instance to be transposed.</param>
        internal static void SwapIfGreater(ref double x1, ref double x2, ref double y1, ref double y2)
        {
            if (x1 > x2)
            {
                var temp = x1;
                x1 = x2;
                x2 = temp;

                temp = y1;
                y1 = y2;
                y2 = temp;
            }
        }

        /// <summary>
        /// The clamp Method (int). 
        /// </summary>
        /// <param name="value">The value to be clamped.</param>
        /// <param name="min">The lower bound of the result.</param>
        /// <param name="max">The upper bound of the result.</param>
        /// <returns>The clamped value.</returns>
        /// <remarks>This method will not handle the <paramref name="value"/> properly if the "min" is greater than "max".</remarks>
        public static int Clamp(int value, int min, int max)
        {
            return (value < min) ? min : (value > max) ? max : value;
        }

        /// <summary>
        /// The clamp Method (long). 
        /// </summary>
        /// <param name="value">The value to be clamped.</param>
        /// <param name="min">The lower bound of the result.</param>
        /// <param name="max">The upper bound of the result.</param>
        /// <returns>The clamped value.</returns>
        /// <remarks>This method will not handle the <paramref name="value"/> properly if the "min" is greater than "max".</remarks>
        public static long Clamp(long value, long min, long max)
        {
            return (value < min) ? min : (value > max) ? max : value;
        }

        /// <summary>
        /// The clamp Method (Double). 
        /// </summary>
        /// <param name="value">The value to be clamped.</param>
        /// <param name="min">The lower bound of the result.</param>
        /// <param name="max">The upper bound of the result.</param>
        /// <returns>The clamped value.</returns>
        /// <remarks>This method will not handle the <paramref name="value"/> properly if the "min" is greater than "max".</remarks>
        public static double Clamp(double value, double min, double max)
        {
            return (value < min) ? min : (value > max) ? max : value;
        }

        /// <summary>
        /// Checks whether the given value is a power of the given base.
        /// </summary>
        /// <param name="value">A value to be checked.</param>
        /// <param name="powerBase">The base of the power.</param>
        /// <returns><see langword="true" /> if the value is a power of the base; otherwise <see langword="false" />.</returns>
        public static bool IsPowerOf(double value, double powerBase)
        {
            // double.Epsilon is the smallest positive double, so in practice this asks for exact
            // equality.
            return System.Math.Abs(RoundUpToPowerOf(value, powerBase) - value) <= double.Epsilon;
        }

        /// <summary>
        /// Returns a value which is a multiple of a power of n that is equal to or greater than a given value.
        /// </summary>
        /// <param name="value">The number to be rounded using a power of n.</param>
        /// <param name="powerBase">The number to compute a power according to.</param>
        /// <returns>A value which is a multiple of a power of n that is equal to or greater than a given value.</returns>
        internal static double RoundUpToPowerOf(double value, double powerBase)
        {
            var n = powerBase;
            var isNegative = System.Math.Sign(value) == -1;

            // The exponent is computed as a change of base: log of |value| divided by log of
            // |base|. A value of zero gives negative infinity.
            var exponent = System.Math.Log10(System.Math.Abs(value)) / System.Math.Log10(System.Math.Abs(n));
            var exponentCeiling = System.Math.Ceiling(exponent);
            // An exact integer exponent means the value is already a power, so it is returned
            // unchanged.
            if (System.Math.Abs(exponentCeiling - exponent) < double.Epsilon)
            {
                return value;
            }

            // For negatives the exponent is lowered by one so that, once negated, the result is
            // still not below the value. For example, -50 with base 10 gives -10.
            exponentCeiling = isNegative ? exponentCeiling - 1 : exponentCeiling;
            var result = System.Math.Pow(n, exponentCeiling);
            if (!isNegative)
            {
                return result;
            }

            return -result;
        }

        /// <summary>
        /// Determines whether the given <see cref="Type"/> represents an integral type that can be signed or unsigned.
        /// </summary>
        /// <param name="type">A <see cref="Type"/> to be checked.</param>
        /// <returns>
        /// <see langword="true"/> if the given type is integral (and can be signed or unsigned); otherwise, <see langword="false"/>.
        /// </returns>
        internal static bool IsIntegerType(System.Type type)
        {
            var result = false;
            switch (System.Type.GetTypeCode(type))
            {
                case System.TypeCode.SByte:
                case System.TypeCode.Byte:
                case System.TypeCode.Int16:
                case System.TypeCode.UInt16:
                case System.TypeCode.Int32:
                case System.TypeCode.UInt32:
                case System.TypeCode.Int64:
                case System.TypeCode.UInt64:
                    result = true;
                    break;
            }

            return result;
        }
    }
}
