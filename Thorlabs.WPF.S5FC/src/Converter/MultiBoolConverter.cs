/*
 * Combines several bound booleans into one result. The converter parameter "0" gives a logical AND
 * and "1" a logical OR. A null parameter gives false, and any other parameter gives null. Each
 * value is cast straight to bool, so every bound value must be a boolean. Converting back throws
 * NotSupportedException.
 */
using System;
using System.Windows.Data;

namespace Thorlabs.WPF.S5FC.Converter
{
    public class MultiBoolConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter == null)
                return false;

            switch (parameter.ToString())
            {
                // With no values the loop never runs and the result is true; otherwise the first
                // false ends it.
                case "0":
                    foreach (var value in values)
                    {
                        var boolValue = (bool) value;
                        if (boolValue == false)
                            return false;
                    }
                    return true;
                // With no values the result is false; otherwise the first true ends it.
                case "1":
                    foreach (var value in values)
                    {
                        var boolValue = (bool)value;
                        if (boolValue)
                            return true;
                    }
                    return false;
            }

            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
