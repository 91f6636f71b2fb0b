/*
 * One-way WPF converter that picks a label by integer index from a '|'-separated
 * ConverterParameter; ConvertBack always throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Thorlabs.WPF.S4FC.Converter
{
    public class IntToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string[] labels = (parameter as string)?.Split('|');
            if (labels == null || labels.Length == 0)
                return null;

            // value must be a boxed int; null or any other type makes this cast throw.
            int val = (int)value;

            // Out-of-range indices fall back to the first label: with parameter "Off|On|Fault",
            // value 2 gives "Fault" while 5 or -1 gives "Off".
            if (val <= 0 || val >= labels.Length)
                val = 0;

            return labels[val];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
