using System;
using System.ComponentModel;
using System.Globalization;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// A TypeConverter which converts string values such as 3.14 into a double, or failing that into a DateTime, so that such properties
    /// can be set in WPF
    /// </summary>
    internal class StringToComparableConverter : TypeConverter
    {
        public StringToComparableConverter()
        {
        }

        /// <summary>
        /// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
        /// </summary>
        /// <param name="context">A System.ComponentModel.ITypeDescriptorContext that provides a format context.</param>
        /// <param name="sourceType">A System.Type that represents the type you want to convert from.</param>
        /// <returns>
        /// true if this converter can perform the conversion; otherwise, false.
        /// </returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof (string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts an object to a known type on binding, i.e. from a Xaml binding string value "3.141" into a double 3.141
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // The value is cast directly to string, so a non-string value throws here despite
            // CanConvertFrom deferring other types to the base class.
            var strValue = (string) value;

            // Try converting to double
            double doubleResult;
            // Parsing with the supplied culture (or the current culture when none is given) is tried
            // first, so a string valid in both cultures takes that culture's meaning; with a comma
            // decimal culture "3,5" parses locally before the invariant attempt.
            if (Double.TryParse(strValue, NumberStyles.Float | NumberStyles.AllowThousands, culture ?? CultureInfo.CurrentCulture, out doubleResult))
            {
                return doubleResult;
            }

			// NumberStyles.Any with the invariant culture also accepts forms such as thousands
			// separators and currency symbols.
			if (Double.TryParse(strValue, NumberStyles.Any, CultureInfo.InvariantCulture, out doubleResult))
			{
				return doubleResult;
			}

			// Try converting to DateTime
            DateTime dateTimeResult;
            // A date is only tried after both number parses fail, so a purely numeric string never
            // becomes a DateTime.
            if (DateTime.TryParse(strValue, out dateTimeResult))
            {
                return dateTimeResult;
            }

            // Unparseable input returns null rather than throwing, so the target property receives
            // null.
            return null;
        }
    }
}
