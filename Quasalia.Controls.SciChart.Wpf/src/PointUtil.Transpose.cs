/*
 * Orders a coordinate pair for charts with swappable axes: in every overload swapXy true returns
 * (y, x) and false returns (x, y), and float input widens to double.
 */
using System.Windows;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static partial class PointUtil
    {
        public static Point TransposePoint(float x, float y, bool swapXy)
        {
            if (swapXy)
            {
                return new Point(y, x);
            }
            return new Point(x, y);
        }

        public static Point TransposePoint(Point point, bool swapXy)
        {
            if (swapXy)
            {
                // Point is a struct, so this swap edits only the parameter's copy; (3, 7) comes
                // back as (7, 3) and the caller's point keeps its values.
                double temp = point.X;
                point.X = point.Y;
                point.Y = temp;
            }
            return point;
        }

        public static Point TransposePoint(double x, double y,
            bool swapXy)
        {
            if (swapXy)
            {
                return new Point(y, x);
            }
            return new Point(x, y);
        }
    }
}
