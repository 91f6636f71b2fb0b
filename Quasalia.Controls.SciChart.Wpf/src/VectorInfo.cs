/*
 * Extension method that pairs a bitmap with a target Image and a cache in a MethodScope, sized to
 * the bitmap's pixel width and height.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class VectorInfo
    {
        internal static MethodScope CopyBuilder(this WriteableBitmap bitmap, Image image, DiskEditor cache)
        {
            return new MethodScope(image, bitmap, new Size(bitmap.PixelWidth, bitmap.PixelHeight), cache);
        }
    }
}
