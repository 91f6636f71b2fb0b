using System;
using System.Linq;
using Quasalia.Controls.SciChart.Wpf;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// A collection of common math functions.
    /// </summary>
    internal static class PcitureScope
    {
        /// <summary>
        ///   <para>A single precision representation of the mathematical constant π (pi).</para>
        /// </summary>
        public const double Pi = (double)(float)Math.PI;
        /// <summary>
        ///   <para>A representation of pi multiplied by two.</para>
        /// </summary>
        public const double TwoPI = Pi * 2.0F;
        /// <summary>
        ///   <para>A representation of pi divided by two.</para>
        /// </summary>
        public const double HalfPI = Pi / 2.0F;
        /// <summary>
        ///   <para>A representation of pi divided by three.</para>
        /// </summary>
        public const double OneThirdPi = Pi / 3.0F;
        /// <summary>
        ///   <para>A representation of pi divided by four.</para>
        /// </summary>
        public const double QuarterPi = Pi / 4.0F;
        /// <summary>
        ///   <para>A representation of pi divided by six.</para>
        /// </summary>
        public const double SixthPi = Pi / 6.0F;
        /// <summary>
        ///   <para>A representation of tau, a full turn in radians.</para>
        /// </summary>
        public const double Tau = Pi * 2.0F;
        /// <summary>
        ///   <para>A representation of 3 times pi divided by two.</para>
        /// </summary>
        public const double ThreeHalfPI = Pi * 3.0F / 2.0F;
        /// <summary>
        ///   <para>A single precision representation of the mathematical constant e.</para>
        /// </summary>
        public const double Ee = (double)(float)Math.E;
        /// <summary>
        ///   <para>Base-10 logarithm of E.</para>
        /// </summary>
        public const double Log10E = (double)0.434294481903251815849214238932917754483222961425781f;
        /// <summary>
        ///   <para>Base-2 logarithm of E.</para>
        /// </summary>
        public const double Log2E = (double)1.44269502162933349609375f;

        /// <summary>
        ///     Calculates the next highest power of 2
        /// </summary>
        /// <param name="value">value</param>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if value is lesser than zero</exception>
        /// <returns>Next power of two (this value or higher)</returns>
        public static long NearestHigherPower(long value)
        {
            // Zero passes this check. Its log is negative infinity, so the result is 0, not 1. For
            // 5: log2 is about 2.32, the ceiling is 3, and the result is 8.
            if (value < 0)
                throw new ArgumentOutOfRangeException("value", "value is lesser than zero");
            return (long)Math.Pow(2, Math.Ceiling(Math.Log(value, 2)));
        }

        /// <summary>
        /// Calculates the next highest power of 2
        /// </summary>
        /// <param name="value">value</param>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if value is lesser than zero</exception>
        /// <returns>Next power of two (this value or higher)</returns>
        public static int NearestHigherPower(int value)
        {
            if (value < 0)
                throw new ArgumentOutOfRangeException("value", "value is lesser than zero");
            // The cast truncates. Results above int.MaxValue do not fit in the return type.
            return (int)Math.Pow(2, Math.Ceiling(Math.Log(value, 2)));
        }

        /// <summary>
        /// Calculates the next highest power of 2
        /// </summary>
        /// <param name="value">value</param>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if value is lesser than zero</exception>
        /// <returns>Next power of two (this value or higher)</returns>
        public static float NearestHigherPower(float value)
        {
            if (value < 0)
                throw new ArgumentOutOfRangeException("value", "value is lesser than zero");
            return (float)Math.Pow(2, Math.Ceiling(Math.Log(value, 2)));
        }

        /// <summary>
        /// Calculates the next highest power of 2
        /// </summary>
        /// <param name="value">value</param>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if value is lesser than zero</exception>
        /// <returns>Next power of two (this value or higher)</returns>
        public static double NearestHigherPower(double value)
        {
            if (value < 0)
                throw new ArgumentOutOfRangeException("value", "value is lesser than zero");
            return Math.Pow(2, Math.Ceiling(Math.Log(value, 2)));
        }

        /// <summary>
        ///   <para>Factorial of number.</para>
        /// </summary>
        /// <param name="n">The number to compute.</param>
        /// <returns>
        /// <para>The factorial of n, n!.</para>
        /// </returns>
        public static long Factorial(int n)
        {
            long factorial = 1;
            // Values of n at or below 1, including negatives, return 1. The product overflows long
            // past 20! without an exception.
            while (n > 1)
                factorial *= n--;
            return factorial;
        }

        /// <summary>
        ///   <para>Number of combinations taking nCr elements.</para>
        /// </summary>
        /// <param name="n">The number to compute.</param>
        /// <param name="r">The number to compute.</param>
        /// <returns>
        /// <para>The value of nCr.</para>
        /// </returns>
        public static long Combinations(int n, int r) {
            // Three full factorials are computed, so n above 20 overflows before the division. For
            // 5C2: 120 / (2 * 6) = 10. When r is above n, n - r is negative and its factorial is
            // 1.
            return Factorial(n) / (Factorial(r) * Factorial(n - r));
        }

        /// <summary>
        ///   <para>Fast approximation of the inverse square root using bit shifting and one Newton iteration.</para>
        /// </summary>
        /// <param name="n"></param>
        public static unsafe float FastInvSqrt(float n)
        {
            float xhalf = 0.5f * n;
            // Reads the raw IEEE bits of the float through a pointer cast, which needs the unsafe
            // compile option. The shift halves the exponent, which approximates a square root in
            // the log domain.
            int i = *(int*)&n; // store floating-point bits in integer
            i = 0x5f375a86 - (i >> 1); // initial guess for Newton's method
            n = *(float*)&i; // convert new bits into float
            // A single Newton step sharpens the guess. The result is still approximate and is not
            // meant for exact math.
            n = n * (1.5f - xhalf * n * n); // One round of Newton's method
            return n;
        }

        /// <summary>
        ///   <para>Returns the approximate inverse square root of x.</para>
        /// </summary>
        /// <param name="x"></param>
        public static double InvSqrt(double x)
        {
            // Precision drops to float before the approximation, so large or tiny doubles lose
            // range.
            return FastInvSqrt((float)x);
        }

        /// <summary>
        ///   <para>Wraps an angle into the range from zero to two pi.</para>
        /// </summary>
        /// <param name="rad">Value to wrap.</param>
        /// <returns>
        /// <para>The wrapped value.</para>
        /// </returns>
        public static double WrapAngle(double rad)
        {
            // At most one turn is added or removed. An input beyond one turn outside [0, 2π)
            // throws instead of wrapping. For example, -1 becomes about 5.283.
            if (rad < 0)
                rad += TwoPI;
            if (rad >= TwoPI)
                rad -= TwoPI;
            // Exactly 2π is reduced to 0 above, so a valid result lies in [0, 2π).
            if (rad < 0 || rad > TwoPI)
                throw new Exception("Program error");
            return rad;
        }

        /// <summary>
        ///   <para>Returns the signed angular distance from a to b.</para>
        /// </summary>
        /// <param name="a">First value.</param>
        /// <param name="b">Second value.</param>
        public static double AngleDifference(double a, double b)
        {
            // Both angles must already be wrapped. Anything else throws.
            if (a != WrapAngle(a))
                throw new Exception("Program error");
            if (b != WrapAngle(b))
                throw new Exception("Program error");
            double d = b - a;
            // The result is folded into [-π, π] so it takes the shorter way round. For a = 0.1 and
            // b = 6.2, d = 6.1 becomes about -0.183.
            if (d > Pi)
                d -= TwoPI; 
            if (d < -Pi)
                d += TwoPI;
            return d;
        }

        /// <summary>
        ///   <para>Converts from degrees to radians.</para>
        /// </summary>
        /// <param name="deg">The angle in degrees.</param>
        /// <returns>
        /// <para>The same angle in radians.</para>
        /// </returns>
        public static double DegreesToRadians(double deg)
        {
            // This uses the full double π/180, not the float-rounded Pi above. Mixing the two
            // gives slightly different radians for the same angle.
            return deg * 0.017453292519943295;
        }

        /// <summary>
        ///   <para>Converts from radians to degrees.</para>
        /// </summary>
        /// <param name="rad">The angle in radians.</param>
        /// <returns>
        /// <para>The same angle in degrees.</para>
        /// </returns>
        public static double RadiansToDegrees(double rad)
        {
            return rad * 57.29577951308232;
        }

        /// <summary>
        ///   <para>Swaps two double variables by reference.</para>
        /// </summary>
        /// <param name="a">A reference to the first variable.</param>
        /// <param name="b">A reference to the second variable.</param>
        public static void Swap(ref double a, ref double b)
        {
            double temp = a;
            a = b;
            b = temp;
        }

        /// <summary>
        ///   <para>Swaps two float variables by reference.</para>
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        public static void Swap(ref float a, ref float b)
        {
            float temp = a;
            a = b;
            b = temp;
        }

        /// <summary>
        ///   <para>Compares two floating point values and returns true if they are similar.</para>
        /// </summary>
        /// <param name="a">The first floating point value.</param>
        /// <param name="b">The second floating point value.</param>
        /// <param name="deltasum">The allowed difference.</param>
        /// <returns>
        /// <para>True if a lies strictly within deltasum of b.</para>
        /// </returns>
        public static bool AreClose(double a, double b, double deltasum)
        {
            // Both bounds are strict. A difference exactly equal to deltasum counts as not close,
            // and a deltasum of 0 never matches.
            if ((a > b - deltasum) && (a < b + deltasum))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
