/*
 * Creates a blank 96-DPI premultiplied BGRA bitmap, raising each requested dimension to at least
 * one pixel so a zero or negative size still yields a valid 1-pixel-wide or 1-pixel-high bitmap.
 */
using System.Windows.Media.Imaging;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class ComponentDictionary
    {
          internal static WriteableBitmap CopyBuilder(int bitmapWidth, int bitmapHeight)
          {
              bitmapHeight = bitmapHeight < 1 ? 1 : bitmapHeight;
              bitmapWidth = bitmapWidth < 1 ? 1 : bitmapWidth; 
              return new WriteableBitmap(bitmapWidth, bitmapHeight, 96, 96, System.Windows.Media.PixelFormats.Pbgra32, null);
          }
    }
}
