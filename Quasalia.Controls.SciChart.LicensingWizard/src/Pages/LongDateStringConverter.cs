/*
 * Turns a bound DateTime into long-date text for display.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Quasalia.Controls.SciChart.LicensingWizard.Pages
{
    public class LongDateStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Uses the current culture's long date pattern; a null or non-DateTime value throws on
            // the cast.
            return ((DateTime)value).ToLongDateString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
