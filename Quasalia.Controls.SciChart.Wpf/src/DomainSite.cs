/*
 * Creates a blank 96-DPI Pbgra32 WriteableBitmap of the requested size, the pixel format the
 * renderer draws into.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Provides convenient methods to convert between different Image / Surface types
    /// </summary>
    internal static class DomainSite
    {
        internal static WriteableBitmap CreateWriteableBitmap(int width, int height)
        {
            // Dimensions below one become one, so a collapsed viewport still yields a 1x1 bitmap.
            if (height < 1)
            {
                height = 1;
            }

            if (width < 1)
            {
                width = 1;
            }

            return new WriteableBitmap(width, height, 96.0, 96.0, PixelFormats.Pbgra32, null);
        }
    }
}
