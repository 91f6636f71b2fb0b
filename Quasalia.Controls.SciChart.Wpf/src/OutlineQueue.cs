/*
 * Builds WPF Points from an X and a Y value and exchanges the two when swapXy is true. For
 * example, (2, 5) with swapXy set gives Point(5, 2), and without it gives Point(2, 5).
 */
using System.Windows;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class OutlineQueue
    {
        /// <summary>
        /// Each float widens to double without loss when the Point is built.
        /// </summary>
        public static Point CopyBuilder(float x, float y, bool swapXy)
        {
            if (swapXy)
            {
                return new Point(y, x);
            }
            else
            {
                return new Point(x, y);
            }
        }

        /// <summary>
        /// Point is a struct, so this parameter is a copy. Swapping its fields changes only the
        /// returned value and not the caller's variable.
        /// </summary>
        public static Point CopyBuilder(Point point, bool swapXy)
        {
            if (swapXy)
            {
                double temp = point.X;
                point.X = point.Y;
                point.Y = temp;
            }
            return point;
        }

        public static Point JoinControl(double x, double y, bool swapXy)
        {
            if (swapXy)
            {
                return new Point(y, x);
            }
            else
            {
                return new Point(x, y);
            }
        }
    }
}
