/*
 * Geometry helpers that clamp a point into a rectangle and enlarge a rectangle on every side.
 */
using System.Windows;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class DirectoryTree
    {
        /// <summary>
        /// Point is a struct, so only the returned copy is clamped. For example, rect (0,0,10,10)
        /// turns (15,-3) into (10,0).
        /// </summary>
        internal static Point Max(this Rect rect, Point point)
        {
            var right = rect.Right;
            var left = rect.Left;
            var top = rect.Top;
            var bottom = rect.Bottom;

            point.X = point.X > right ? right : point.X;

            point.X = point.X < left ? left : point.X;
            point.Y = point.Y > bottom ? bottom : point.Y;
            point.Y = point.Y < top ? top : point.Y;

            return point;
        }

        /// <summary>
        /// A magnitude of 2 turns (0,0,10,10) into (-2,-2,14,14).
        /// </summary>
        internal static Rect Grow(this Rect rect, double magnitude)
        {
            return new Rect(rect.X - magnitude, rect.Y - magnitude, rect.Width + 2 * magnitude, rect.Height + 2 * magnitude);
        }
    }
}
