/*
 * Extension methods that wrap a WriteableBitmap in a BitmapContext, with or without a
 * GroupProvider mode, for drawing code to use.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Provides extensions to WriteableBitmap to obtain a BitmapContext
    /// </summary>
    internal static class EditorTable
    {
        internal static BitmapContext GetBitmapContext(this WriteableBitmap bmp)
        {
            return new BitmapContext(bmp);
        }

        internal static BitmapContext ViewReference(this WriteableBitmap bmp, GroupProvider mode)
        {
            return new BitmapContext(bmp, mode);
        }
    }
}
