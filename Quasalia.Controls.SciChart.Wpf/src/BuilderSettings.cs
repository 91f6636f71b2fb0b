/*
 * Converts IComparable chart values into double, DateTime and TimeSpan through extension methods.
 * DateTime and TimeSpan map onto each other by equal tick counts. Other values must pass
 * IsValueType and are then converted to a long tick count. Array conversion sends each element
 * through the single-value IComparable path.
 */
using System;
using System.Globalization;
using System.Linq;
using Quasalia.Controls.SciChart.Model;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class BuilderSettings
    {
        /// <summary>
        /// A null value returns false without calling IsTypeEx, so the DateTime and TimeSpan
        /// conversions below fall through to their default results on null.
        /// </summary>
        internal static bool IsValueType(this IComparable value)
        {
            if (value != null)
            {
                return value.IsTypeEx();
            }

            return false;
        }

        internal static double ToDouble(this double value)
        {
            return value;
        }
        
        internal static double ToDouble(this IComparable value)
        {
            if (value is double)
            {
                return (double)value;
            }
            else
            {
                return value.ToDoubleEx();
            }
        }

        /// <summary>
        /// The private generic overload gives Select a method over T. It casts each element to
        /// IComparable, so a boxed double still takes the direct cast.
        /// </summary>
        internal static double[] ToDouble<T>(this T[] array) where T : IComparable
        {
            return array.Select(ToDouble).ToArray();
        }

        private static double ToDouble<T>(T value) where T : IComparable
        {
            return ToDouble((IComparable)value);
        }

        internal static DateTime ToDateTime(this IComparable value)
        {
            if (value is DateTime)
            {
                return (DateTime)value;
            }

            if (value is TimeSpan)
            {
                return new DateTime(((TimeSpan)value).Ticks);
            }

            // The value is converted to a long with the invariant culture and bounded by the
            // DateTime tick range. Null and values failing IsValueType return the default
            // DateTime, which has 0 ticks.
            if(value.IsValueType())
            {
                var ticks = (long)System.Convert.ChangeType(value, typeof(long), CultureInfo.InvariantCulture);
                return new DateTime(ticks.CheckBounds(DateTime.MinValue.Ticks, DateTime.MaxValue.Ticks));
            }

            return new DateTime();
        }

        internal static TimeSpan ToTimeSpan(this IComparable value)
        {
            if (value is TimeSpan)
            {
                return (TimeSpan)value;
            }

            if (value is DateTime)
            {
                return new TimeSpan(((DateTime)value).Ticks);
            }

            // This branch mirrors ToDateTime. The tick count is bounded by the TimeSpan range
            // instead, and the fallback is a zero TimeSpan.
            if (value.IsValueType())
            {
                var ticks = (long)System.Convert.ChangeType(value, typeof(long), CultureInfo.InvariantCulture);
                return new TimeSpan(ticks.CheckBounds(TimeSpan.MinValue.Ticks, TimeSpan.MaxValue.Ticks));
            }

            return new TimeSpan();
        }
    }
}
