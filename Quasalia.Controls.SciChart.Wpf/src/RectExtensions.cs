/*
 * Geometry helpers that keep a point inside a Rect and grow a Rect evenly on every side.
 */
using System.Windows;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class RectExtensions
    {
        internal static Point ClipToBounds(this Rect rect, Point point)
        {
            double maxX = rect.Right;
            double minX = rect.Left;
            double minY = rect.Top;
            double maxY = rect.Bottom;

            // Each axis is clamped on its own: the point (150, -5) against Rect(0, 0, 100, 50)
            // becomes (100, 0).
            point.X = point.X > maxX ? maxX : point.X;
            point.X = point.X < minX ? minX : point.X;

            point.Y = point.Y > maxY ? maxY : point.Y;
            point.Y = point.Y < minY ? minY : point.Y;

            return point;
        }

        internal static Rect Expand(this Rect rect, double amount)
        {
            // Each edge moves out by amount, so Rect(10, 10, 20, 20) expanded by 5 gives Rect(5,
            // 5, 30, 30).
            return new Rect(rect.X - amount, rect.Y - amount, rect.Width + 2 * amount, rect.Height + 2 * amount);
        }
    }
}
