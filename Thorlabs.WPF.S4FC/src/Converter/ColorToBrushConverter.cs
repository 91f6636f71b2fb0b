/*
 * WPF binding converter that wraps a boxed Color in a new SolidColorBrush for one-way bindings;
 * ConvertBack always throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Thorlabs.WPF.S4FC.Converter
{
    public class ColorToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Color)                
                return new SolidColorBrush((Color)value);

            // Any non-Color value, null included, yields null, so the target gets no brush.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
