/*
 * Provides numeric helpers for snapping a value up or down to a multiple of a precision, testing
 * whether a value is a near-exact multiple, swapping and clamping primitives, rounding to an
 * integer power of a base, and recognising integer type codes. All methods are static and
 * stateless, and no call order is required. The only shared piece is the epsilon constant, which
 * both guards against a zero precision and scales the tolerance in IsDivisible.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class NumberUtil
    {
        #region Constants

        /// <summary>
        /// Tolerance for IsDivisible. It is the threshold for treating precision as zero and,
        /// multiplied by the quotient, the allowed distance from a whole number.
        /// </summary>
        const double epsilon = 1e-15;

        #endregion
        #region Concise round function

        /// <summary>
        /// Rounds to closest higher number given to the entered precision 
        /// </summary>
        /// <param name="value">Value to be rounded</param>
        /// <param name="precision">Precision</param>
        /// <returns>Returns the input value rounded to smallest higher number in a specified precision</returns>
        internal static double Ceil(double value, double precision)
        {
            // Divides into units of precision, rounds the count up and scales back. For example,
            // value 7.3 with precision 0.5 gives ceiling(14.6) = 15, so 7.5.
            return Math.Ceiling(value / precision) * precision;
        }

        /// <summary>
        /// Rounds to closest lower number given to the entered precision 
        /// </summary>
        /// <param name="value">Value to be rounded</param>
        /// <param name="precision">Precision</param>
        /// <returns>Returns the input value rounded to largest lower number in a specified precision</returns>
        internal static double Floor(double value, double precision)
        {
            // Same scaling as Ceil but rounds the count down, toward negative infinity rather than
            // toward zero. For example, value -7.3 with precision 0.5 gives floor(-14.6) = -15, so
            // -7.5.
            return Math.Floor(value / precision) * precision;
        }

        /// <summary>
        /// Check if the given value is dividible by a given precision
        /// </summary>
        /// <param name="value">Value to be tested</param>
        /// <param name="precision">Precision to check</param>
        /// <returns>Returns true  the given value is dividible by a given precision </returns>
        internal static bool IsDivisible(double value, double precision)
        {
            // round value to 15 decimals
            value = Math.Round(value, 15);

            // check if precision is zero, then value does not divide them
            if (Math.Abs(precision - 0) < epsilon)
            {
                return false;
            }

            // Tests the magnitude of the quotient instead of a floating remainder, so the signs of
            // value and precision do not matter.
            double valueModule = Math.Abs(value / precision);
            // The tolerance grows with the quotient, so large quotients still count as whole
            // despite lost low bits. For example, value 2.5 with precision 0.5 gives quotient 5,
            // which is whole, so true; value 2.6 gives 5.2, which is 0.2 off, so false.
            double delta = epsilon * valueModule;
            return Math.Abs(valueModule - Math.Round(valueModule)) <= delta;
        }

        #endregion

        #region Swap

        /// <summary>
        /// The four overloads exchange two variables through a temporary, and the caller sees the
        /// change because both are passed by ref.
        /// </summary>
        public static void Swap(ref int a, ref int b)
        {
            int temp = b;
            b = a;
            a = temp;
        }

        public static void Swap(ref long a, ref long b)
        {
            long temp = b;
            b = a;
            a = temp;
        }

        public static void Swap(ref double a, ref double b)
        {
            double temp = b;
            b = a;
            a = temp;
        }

        public static void Swap(ref float a, ref float b)
        {
            float temp = b;
            b = a;
            a = temp;
        }

        /// <summary>
        /// Swaps the values of both pairs when the first pair is in descending order
        /// </summary>
        /// <param name="firstMinValue">The minimum of the first pair</param>
        /// <param name="firstMaxValue">The maximum of the first pair</param>
        /// <param name="secondMinValue">The minimum of the second pair</param>
        /// <param name="secondMaxValue">The maximum of the second pair</param>
        internal static void Swap(ref double firstMinValue, ref double firstMaxValue, ref double secondMinValue, ref double secondMaxValue)
        {
            // Only the first pair's order decides, and the second pair is swapped along with it
            // whatever its own order, which keeps the two ranges paired. For example, (5, 2, 10,
            // 20) becomes (2, 5, 20, 10).
            if (firstMinValue > firstMaxValue)
            {
                double temp = firstMinValue;
                firstMinValue = firstMaxValue;
                firstMaxValue = temp;

                temp = secondMinValue;
                secondMinValue = secondMaxValue;
                secondMaxValue = temp;
            }
        }

        #endregion
        #region Clamp

        /// <summary>
        /// All three overloads test min before max and do not require min &lt;= max. If min exceeds
        /// max, a value below min returns min and every other value returns max.
        /// </summary>
        public static int Clamp(int value, int min, int max)
        {
            if (value < min)
                return min;
            if (value > max)
                return max;
            return value;
        }

        public static long Clamp(long value, long min, long max)
        {
            if (value < min)
                return min;
            if (value > max)
                return max;
            return value;
        }

        /// <summary>
        /// Clamps the value between the given interval
        /// </summary>
        /// <param name="value">The value that must be clamped between the min and max</param>
        /// <param name="min">The minimum interval limit</param>
        /// <param name="max">The maximum interval limit</param>
        /// <returns>the value between the interval [min; max]</returns>
        public static double Clamp(double value, double min, double max)
        {
            if (value < min)
                return min;
            if (value > max)
                return max;
            return value;
        }

        #endregion
        #region Comparision class

        /// <summary>
        /// Checks if the value is an exact power of the given step
        /// </summary>
        /// <returns>true - rounding the value to a power of the step leaves it unchanged</returns>
        public static bool IsPowerOf(double value, double step)
        {
            // Accepts only an exact match with the rounded power, because double.Epsilon is the
            // smallest positive double. For example, 100 with step 10 gives an index of exactly 2
            // and passes, while 9 with step 2 rounds to 16 and fails.
            return Math.Abs(RoundToPower(value, step) - value) <= double.Epsilon;
        }

        /// <summary>
        /// Rounds the value to a power of the given step
        /// </summary>
        /// <param name="value">Value to be rounded</param>
        /// <param name="step">The base of the power</param>
        /// <returns>The value itself if it is already a power of the step, otherwise the rounded power of the step</returns>
        internal static double RoundToPower(double value, double step)
        {
            bool isNegative = Math.Sign(value) == -1;
            // The exponent is the logarithm of |value| in base |step|, computed as a
            // change-of-base ratio. For example, value 300 with step 10 gives an index of about
            // 2.48.
            double index = Math.Log10(Math.Abs(value)) / Math.Log10(Math.Abs(step));
            // Ceiling picks the next integer exponent, and an index that is already whole returns
            // the input untouched.
            double roundedIndex = Math.Ceiling(index);
            if (Math.Abs(roundedIndex - index) < double.Epsilon)
            {
                return value;
            }
            // For negative values the exponent is lowered by one before the sign is restored. For
            // example, -300 with step 10 gives index 2.48, ceiling 3, minus one is 2, so the
            // result is -100.
            roundedIndex = isNegative ? roundedIndex - 1 : roundedIndex;
            double roundedValue = Math.Pow(step, roundedIndex);
            return (isNegative ? -roundedValue : roundedValue);
        }

        /// <summary>
        /// Checks if the type is an integer type
        /// </summary>
        /// <param name="type">Type to be validated</param>
        /// <returns></returns>
        internal static bool IsValidType(Type type)
        {
            bool isValidType = false;
            // Only the eight integer TypeCodes return true. Char, Boolean, Decimal, the floating
            // types and a null type (TypeCode.Empty) fall to default and return false.
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.SByte: // common int like
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    isValidType = true;
                    break;
                default:
                    break;
            }
            return isValidType;
        }

        #endregion
    }
}
