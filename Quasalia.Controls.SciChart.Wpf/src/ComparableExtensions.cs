/*
 * Convert chart values held as IComparable to double, DateTime and TimeSpan. Numeric checks and
 * conversion go through PathSet, and tick counts pass through MathUtil.Clamp together with
 * the target type's tick bounds before the value is built. Values of unsupported types become the
 * default DateTime or TimeSpan rather than throwing.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class ComparableExtensions
    {
        internal static bool IsRealNumber(this IComparable value)
        {
            // Null is never treated as a number.
            return value != null && PathSet.ViewReference(value);
        }

        internal static double ToDouble(this double value)
        {
            return value;
        }

        internal static double ToDouble(this IComparable value)
        {
            // Boxed doubles are unboxed directly; every other value goes to PathSet.bye.
            if (value is double)
            {
                return (double)value;
            }

            return PathSet.bye(value);
        }

        internal static double[] ToDoubleArray<T>(this T[] values)
            where T : IComparable
        {
            // Each element goes through ConvertToDouble, which casts it to IComparable and
            // converts it on its own.
            return values.Select(new Func<T, double>(ConvertToDouble<T>)).ToArray();
        }

        internal static DateTime ToDateTime(this IComparable value)
        {
            if (value is DateTime)
            {
                return (DateTime)value;
            }
            else if (value is TimeSpan)
            {
                // The span's ticks are counted from DateTime.MinValue, so TimeSpan.FromDays(1)
                // becomes one day after DateTime.MinValue.
                return new DateTime(((TimeSpan)value).Ticks);
            }
            else if (IsRealNumber(value))
            {
                // Convert rounds fractional numbers to the nearest even value, so 2.5 becomes 2
                // ticks, and throws OverflowException for values outside the long range.
                long longValue = (long)System.Convert.ChangeType(value, typeof(long), CultureInfo.InvariantCulture);
                var ticks = MathUtil.Clamp(longValue, DateTime.MinValue.Ticks, DateTime.MaxValue.Ticks);
                return new DateTime(ticks);
            }
            else
            {
                return default(DateTime);
            }
        }

        internal static TimeSpan ToTimeSpan(this IComparable value)
        {
            if (value is TimeSpan)
            {
                return (TimeSpan)value;
            }
            else if (value is DateTime)
            {
                // The DateTime's ticks since DateTime.MinValue become the span's length, and its
                // Kind is dropped.
                return new TimeSpan(((DateTime)value).Ticks);
            }
            else if (IsRealNumber(value))
            {
                long longValue = (long)System.Convert.ChangeType(value, typeof(long), CultureInfo.InvariantCulture);
                var ticks = MathUtil.Clamp(longValue, TimeSpan.MinValue.Ticks, TimeSpan.MaxValue.Ticks);
                return new TimeSpan(ticks);
            }
            else
            {
                return default(TimeSpan);
            }
        }

        private static double ConvertToDouble<T>(T value)
            where T : IComparable
        {
            return ToDouble((IComparable)value);
        }
    }
}
