/*
 * Turns a bound Color value into a new SolidColorBrush on every call. Any other value, including
 * null, converts to null. Converting back throws NotSupportedException, so only one-way bindings
 * can use it.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Thorlabs.WPF.S5FC.Converter
{
    public class ColorToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is Color)
            {
                var color = (Color) value;
                SolidColorBrush brush = new SolidColorBrush(color);

                return brush;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
