/*
 * The int casts drop fractional parts toward zero, so (2.7, -1.3) becomes (2, -1).
 */
using System.Windows;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class ContextSite
    {
        internal static Point Truncate(this Point point)
        {
            return new Point((int)point.X, (int)point.Y);
        }
    }
}
