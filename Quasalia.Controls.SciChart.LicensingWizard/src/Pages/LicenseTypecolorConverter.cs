/*
 * Maps a LicenseType value to one of three brushes set on the converter, so licence status can be
 * shown in colour.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using static Quasalia.Licensing.Core.Decoder;

namespace Quasalia.Controls.SciChart.LicensingWizard.Pages
{
    public class LicenseTypeColorConverter : IValueConverter
    {
        public Brush OkBrush { get; set; }

        public Brush ErrorBrush { get; set; }

        public Brush WarningBrush { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value throws here, because unboxing null to an enum fails.
            var licenseType = (LicenseType)value;

            // Trial and Professional give OkBrush, the three failure types give ErrorBrush, and
            // SupportExpired gives WarningBrush. Any other value throws, so a new LicenseType
            // member needs a case here. A brush property that was never set makes the converter
            // return null.
            switch (licenseType)
            {
                case LicenseType.Trial:
                case LicenseType.Professional:
                    return OkBrush;

                case LicenseType.Expired:
                case LicenseType.InvalidLicense:
                case LicenseType.NotFound:
                    return ErrorBrush;

                case LicenseType.SupportExpired:
                    return WarningBrush;
                default:
                    throw new Exception("Unknown LicenseType: " + licenseType);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
