/*
 * Truncates both coordinates toward zero, so (3.7, -2.4) becomes (3, -2).
 */
using System.Windows;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class PointExtensions
    {
        internal static Point Truncate(this Point point)
        {
            return new Point((int)point.X, (int)point.Y);
        }
    }
}
