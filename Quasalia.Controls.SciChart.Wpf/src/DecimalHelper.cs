using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class DecimalHelper
    {
        #region Decimal
        /// <summary>
        /// Rounds the value to the nearest integer
        /// </summary>
        internal static decimal RoundOff(this decimal value)
        {
            return decimal.Round(value, 0);
        }

        internal static decimal RoundOff(this decimal value, MidpointRounding mode)
        {
            return RoundOff(value, 0, mode);
        }

        internal static decimal RoundOff(this decimal value, Int32 decimals, MidpointRounding mode)
        {
            switch (mode)
            {
                case MidpointRounding.ToEven:
                    return decimal.Round(value, decimals);
                default:
                    // Away-from-zero rounding is done by adding half in the value's sign and
                    // truncating. For 2.5 this gives 3 and for -2.5 gives -3, where ToEven would
                    // give 2 and -2.
                    var factor = Convert.ToDecimal(Math.Pow(10, decimals));
                    var sign = Math.Sign(value);
                    return decimal.Truncate(value * factor + 0.5M * sign)/factor;
            }
        }
        #endregion

        /// <summary>
        /// Returns a new date value from the value, representing the number of ticks
        /// </summary>
        /// <param name="ticks">The number of ticks.</param>
        internal static DateTime ToDateTime(this decimal ticks)
        {
            // Ticks are rounded to the nearest whole tick, halves away from zero, before the cast,
            // so the fractional part never silently truncates.
            return new DateTime((long) (RoundOff(ticks, MidpointRounding.AwayFromZero)));
        }
    }
}
