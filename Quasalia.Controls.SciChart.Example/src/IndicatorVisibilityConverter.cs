/*
 * Converts an indicator into a WPF Visibility for bindings, giving Collapsed only for an
 * IIndicator whose IsVisible is false.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Quasalia.Controls.SciChart.Example.Examples.IWantTo.SeeFeaturedApplication.SciTrader
{
    public class IndicatorVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Anything that is not an IIndicator, null included, yields Visible, so the bound element
        /// stays shown.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility result = Visibility.Visible;
            if (value is IIndicator)
            {
                if ((value as IIndicator).IsVisible == false)
                    result = Visibility.Collapsed;
            }                
            return result;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
