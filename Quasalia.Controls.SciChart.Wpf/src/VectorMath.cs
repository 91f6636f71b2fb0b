using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Contains helper math methods.
    /// </summary>
    internal static class VectorMath
    {
        /// <summary>
        /// Calculates a distance between the given points.
        /// </summary>
        /// <param name="first">The first point.</param>
        /// <param name="second">The second point.</param>
        /// <returns>A distance between the given points.</returns>
        internal static double Distance(Point first, Point second)
        {
            var d1 = first.X - second.X;
            var d2 = first.Y - second.Y;

            return System.Math.Sqrt(d1 * d1 + d2 * d2);
        }

        /// <summary>
        /// Gets a scalar product of two vectors.
        /// </summary>
        /// <param name="origin">The starting point of the first vector.</param>
        /// <param name="firstTip">The tip of the first vector and the starting point of the second vector.</param>
        /// <param name="secondTip">The tip of the second vector.</param>
        /// <returns>A scalar product of two vectors.</returns>
        private static double DotProduct(Point origin, Point firstTip, Point secondTip)
        {
            var source = new Point();
            var target = new Point();

            source.X = firstTip.X - origin.X;
            source.Y = firstTip.Y - origin.Y;
            target.X = secondTip.X - firstTip.X;
            target.Y = secondTip.Y - firstTip.Y;

            var dotProduct = source.X * target.X + source.Y * target.Y;

            return dotProduct;
        }

        /// <summary>
        /// Gets a cross vector product.
        /// </summary>
        /// <param name="origin">The starting point for defining vectors.</param>
        /// <param name="firstEnd">The ending point for the first vector.</param>
        /// <param name="secondEnd">The ending point for the second vector.</param>
        /// <returns>A cross vector product.</returns>
        private static double CrossProduct(Point origin, Point firstEnd, Point secondEnd)
        {
            return (firstEnd.X - origin.X) * (secondEnd.Y - origin.Y) - (firstEnd.Y - origin.Y) * (secondEnd.X - origin.X);
        }

        /// <summary>
        /// Checks that the direction of travel going through the given points follows the clock arrow.
        /// </summary>
        /// <param name="first">The first point.</param>
        /// <param name="second">The second point.</param>
        /// <param name="third">The third point.</param>
        /// <returns><see langword="true"/> if the direction of travel going through the given points follows the clock arrow; otherwise, <see langword="false"/>.</returns>
        internal static bool IsClockwise(Point first, Point second, Point third)
        {
            return CrossProduct(second, third, first) > 0;
        }

        /// <summary>
        /// Checks whether the given point lies inside the triangle formed by the other three points.
        /// </summary>
        /// <param name="point">The point to be checked.</param>
        /// <param name="first">The first vertex.</param>
        /// <param name="second">The second vertex.</param>
        /// <param name="third">The third vertex.</param>
        /// <returns><see langword="true"/> if the point lies inside the triangle; otherwise, <see langword="false"/>.</returns>
        internal static bool IsPointInTriangle(Point point, Point first, Point second, Point third)
        {
            // A degenerate triangle whose three vertices coincide contains only that single point.
            if (first == second && second == third)
            {
                return point == first;
            }

            // With two vertices equal, the triangle collapses to a segment, and the point must lie
            // on it within double.Epsilon.
            if (first == second || second == third)
            {
                return DistanceToSegment(point, first, third, true) < double.Epsilon;
            }

            if (first == third)
            {
                return DistanceToSegment(point, first, second, true) < double.Epsilon;
            }

            // The point is inside when all three edge cross products share a sign, which works for
            // either winding order. Points on an edge count as inside.
            var foz1 = CrossProduct(point, first, second);
            var foz2 = CrossProduct(point, second, third);
            var foz3 = CrossProduct(point, third, first);

            var hasNegative = foz1 < -double.Epsilon || foz2 < -double.Epsilon || foz3 < -double.Epsilon;
            var hasPositive = foz1 > double.Epsilon || foz2 > double.Epsilon || foz3 > double.Epsilon;

            return !(hasNegative && hasPositive);
        }

        /// <summary>
        /// Calculate a distance to a line segment from a given point.
        /// </summary>
        /// <param name="point">A given point.</param>
        /// <param name="start">A starting point of a line segment.</param>
        /// <param name="end">An ending point of a line segment.</param>
        /// <param name="isSegment">Indicates whether the distance is measured to the segment rather than to the whole line through it.</param>
        /// <returns>The distance from the point to the segment or line.</returns>
        internal static double DistanceToSegment(Point point, Point start, Point end, bool isSegment = true)
        {
            // Dividing by the segment length turns the cross product into the perpendicular
            // distance to the line. A zero-length segment gives NaN or infinity here.
            double crossProduct = CrossProduct(start, end, point) / Distance(start, end);
            if (isSegment)
            {
                // A positive dot product means the point lies beyond end, so the nearest point is
                // end itself.
                var fee = DotProduct(start, end, point);
                if (fee > 0)
                {
                    return Distance(end, point);
                }

                // The same test from the other side: here the point lies before start, so start is
                // nearest.
                var dot = DotProduct(end, start, point);
                if (dot > 0)
                {
                    return Distance(start, point);
                }
            }

            return System.Math.Abs(crossProduct);
        }

        /// <summary>
        /// Gets an intersection point of two line segments.
        /// </summary>
        /// <param name="first">A first line segment.</param>
        /// <param name="second">A second line segment.</param>
        /// <param name="intersection">An output intersection point.</param>
        /// <returns><see langword="true"/> if an intersection point of two line segments exists; otherwise, <see langword="false" />.</returns>
        internal static bool TryGetIntersection(VectorMath.Segment first, VectorMath.Segment second, out Point intersection)
        {
            var isAPoint = IsPoint(first);
            var isBPoint = IsPoint(second);

            // Zero-length segments are handled first, because the general formula below has a zero
            // denominator for them.
            if (isAPoint && isBPoint)
            {
                return GetPointsIntersection(first, second, out intersection);
            }

            if (isAPoint)
            {
                return GetPointSegmentIntersection(first, second, out intersection);
            }

            if (isBPoint)
            {
                return GetPointSegmentIntersection(second, first, out intersection);
            }

            double denominator = (second.Y2 - second.Y1) * (first.X2 - first.X1) - (second.X2 - second.X1) * (first.Y2 - first.Y1);
            double numeratorA = (second.X2 - second.X1) * (first.Y1 - second.Y1) - (second.Y2 - second.Y1) * (first.X1 - second.X1);
            double numeratorB = (first.X2 - first.X1) * (first.Y1 - second.Y1) - (first.Y2 - first.Y1) * (first.X1 - second.X1);

            // Both numerators being zero means the segments are collinear. In that case only the
            // first end of their overlap is reported.
            if (numeratorA == 0 && numeratorB == 0)
            {
                var intersections = GetCollinearOverlap(new Point(first.X1, first.Y1), new Point(first.X2, first.Y2),
                                        new Point(second.X1, second.Y1), new Point(second.X2, second.Y2));
                if (intersections.Length > 0)
                {
                    intersection = intersections[0];
                    return true;
                }
            }

            // Parallel segments that do not overlap have no intersection.
            if (denominator == 0)
            {
                intersection = new Point();
                return false;
            }

            var u1 = numeratorA / denominator;
            var u2 = numeratorB / denominator;

            // u1 and u2 are the parameters along each segment, and both must lie in [0, 1] for the
            // crossing point to be on both segments.
            if (u1 >= 0 && u1 <= 1 && u2 >= 0 && u2 <= 1)
            {
                intersection = new Point(first.X1 + u1 * (first.X2 - first.X1), first.Y1 + u1 * (first.Y2 - first.Y1));
                return true;
            }
            else
            {
                intersection = new Point();
                return false;
            }
        }

        /// <summary>
        /// Checks that a line segment has zero length.
        /// </summary>
        /// <param name="segment">A line segment to be checked.</param>
        /// <returns><see langword="true"/> if both ends of the line segment coincide; otherwise, <see langword="false" />.</returns>
        private static bool IsPoint(VectorMath.Segment segment)
        {
            if (System.Math.Abs(segment.X1 - segment.X2) < double.Epsilon)
            {
                return System.Math.Abs(segment.Y1 - segment.Y2) < double.Epsilon;
            }

            return false;
        }

        /// <summary>
        /// Gets an intersection point of two zero-length line segments.
        /// </summary>
        /// <param name="first">A first line segment.</param>
        /// <param name="second">A second line segment.</param>
        /// <param name="intersection">An output intersection point.</param>
        /// <returns><see langword="true"/> if both segments lie at the same point; otherwise, <see langword="false"/>.</returns>
        private static bool GetPointsIntersection(VectorMath.Segment first, VectorMath.Segment second, out Point intersection)
        {
            Point point1 = new Point(first.X1, first.Y1);
            Point point2 = new Point(second.X1, second.Y1);

            intersection = new Point(point1.X, point1.Y);

            // Only exact coincidence counts here, with no tolerance.
            return Distance(point1, point2).CompareTo(0.0) == 0;
        }

        /// <summary>
        /// Gets an intersection point of a zero-length line segment and a line segment.
        /// </summary>
        /// <param name="point">A zero-length line segment.</param>
        /// <param name="segment">A line segment.</param>
        /// <param name="intersection">An output intersection point.</param>
        /// <returns><see langword="true"/> if the point lies on the segment; otherwise, <see langword="false"/>.</returns>
        private static bool GetPointSegmentIntersection(VectorMath.Segment point, VectorMath.Segment segment, out Point intersection)
        {
            Point point1 = new Point(point.X1, point.Y1);
            Point point2 = new Point(segment.X1, segment.Y1);
            Point point3 = new Point(segment.X2, segment.Y2);

            intersection = new Point(point1.X, point1.Y);

            // The point must lie exactly on the segment, with no tolerance.
            return DistanceToSegment(point1, point2, point3, true).CompareTo(0.0) == 0;
        }

        /// <summary>
        /// Gets the end points of the overlap of two collinear line segments.
        /// </summary>
        /// <param name="start1">The starting point of the first segment.</param>
        /// <param name="end1">The ending point of the first segment.</param>
        /// <param name="start2">The starting point of the second segment.</param>
        /// <param name="end2">The ending point of the second segment.</param>
        /// <returns>An array of points bounding the overlap.</returns>
        private static Point[] GetCollinearOverlap(Point start1, Point end1, Point start2, Point end2)
        {
            double dx = end1.X - start1.X;
            double dy = end1.Y - start1.Y;
            double a, b;

            // Parameters are taken along the larger axis, which avoids dividing by a near-zero
            // delta on steep or flat segments.
            if (System.Math.Abs(dx) > System.Math.Abs(dy))
            {
                a = (start2.X - start1.X) / dx;
                b = (end2.X - start1.X) / dx;
            }
            else
            {
                a = (start2.Y - start1.Y) / dy;
                b = (end2.Y - start1.Y) / dy;
            }

            List<Point> intersections = new List<Point>();

            var uValues = ClampToUnitRange(a, b);
            foreach (var ius in uValues)
            {
                var u = (double)ius;
                // Linear interpolation: u = 0 gives start1 and u = 1 gives end1.
                var x = end1.X * u + start1.X * (1 - u);
                var y = end1.Y * u + start1.Y * (1 - u);
                var intersection = new Point(x, y);
                intersections.Add(intersection);
            }

            return intersections.ToArray();
        }

        /// <summary>
        /// Gets the bounds of the range between the given numbers that lies in [0;1].
        /// </summary>
        /// <param name="first">A bound of the range.</param>
        /// <param name="second">A bound of the range.</param>
        /// <returns>The bounds that are in range [0; 1].</returns>
        private static double[] ClampToUnitRange(double first, double second)
        {
            var min = System.Math.Min(first, second);
            var max = System.Math.Max(first, second);

            var result1 = System.Math.Max(0, min);
            var result2 = System.Math.Min(1, max);

            // An empty array means the two segments do not overlap inside the first segment.
            if (result1 > result2)
            {
                return new double[] { };
            }

            if (result1 == result2)
            {
                // A single value means the segments touch at exactly one point.
                return new[] { result1 };
            }

            return new[] { result1, result2 };
        }

        /// <summary>
        /// Checks that the given points lay on a one line.
        /// </summary>
        /// <param name="first">The first point.</param>
        /// <param name="second">The second point.</param>
        /// <param name="third">The third point.</param>
        /// <returns><see langword="true"/> if the given points lay on a one line; otherwise, <see langword="false" />.</returns>
        internal static bool ArePointsCollinear(Point first, Point second, Point third)
        {
            // This is twice the signed triangle area. It is compared to exactly zero, so nearly
            // collinear points give false.
            return (first.X * (second.Y - third.Y) +
                    second.X * (third.Y - first.Y) +
                    third.X * (first.Y - second.Y)).Equals(0);
        }

        /// <summary>
        /// Checks that the given point is contained within the given rectangle.
        /// </summary>
        /// <param name="point">A Point to be checked.</param>
        /// <param name="size">A rectangle against which to check the Point.</param>
        /// <returns><see langword="true"/> if the point is contained within the rectangle; otherwise, <see langword="false" />.</returns>
        internal static bool IsInBounds(this Point point, Size size)
        {
            // Both edges are inclusive, so a point at (Width, Height) is counted as in bounds.
            return point.X >= 0 && point.X <= size.Width && point.Y >= 0 && point.Y <= size.Height;
        }

        /// <summary>
        /// Given the <see cref="Point"/>'s position relative to the chart and the chart size, calculates <see cref="Point"/>'s position relative to another region of the chart (e.g. datum region or axis region).
        /// </summary>
        /// <param name="point">An original <see cref="Point"/>.</param>
        /// <param name="size">A size of the region to apply to original <see cref="Point"/>.</param>
        /// <param name="offsetY">Y offset of the new region.</param>
        /// <param name="offsetX">X offset of the new region.</param>
        /// <returns>A new <see cref="Point"/>.</returns>
        internal static Point ClipToBounds(this Point point, Size size, int offsetY = 0, int offsetX = 0)
        {
            var maxX = size.Width + offsetX;
            var maxY = size.Height + offsetY;

            // The lower limit is -offset and the upper limit is size + offset, so the allowed
            // region grows by the offset on both sides.
            if (point.X < -offsetX)
            {
                point.X = -offsetX;
            }
            else if (point.X > maxX)
            {
                point.X = maxX;
            }

            if (point.Y < -offsetY)
            {
                point.Y = -offsetY;
            }
            else if (point.Y > maxY)
            {
                point.Y = maxY;
            }

            return point;
        }

        /// <summary>
        /// Representes an instance containing 4 double values needed to perform vector math.
        /// </summary>
        internal struct Segment
        {
            /// <summary>
            /// The X coordinate of the source point.
            /// </summary>
            internal double X1;

            /// <summary>
            /// The Y coordinate of the source point.
            /// </summary>
            internal double Y1;

            /// <summary>
            /// The X coordinate of the target point.
            /// </summary>
            internal double X2;

            /// <summary>
            /// The Y coordinate of the target point.
            /// </summary>
            internal double Y2;

            /// <summary>
            /// Initializes a new instance of the <see cref="Segment"/> struct.
            /// </summary>
            /// <param name="source">A <see cref="Point"/> representing the source point.</param>
            /// <param name="target">A <see cref="Point"/> representing the target point.</param>
            public Segment(Point source, Point target)
                : this(source.X, source.Y, target.X, target.Y)
            {
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="Segment"/> struct.
            /// </summary>
            /// <param name="x1">The X coordinate of the source point.</param>
            /// <param name="y1">The Y coordinate of the source point.</param>
            /// <param name="x2">The X coordinate of the target point.</param>
            /// <param name="y2">The Y coordinate of the target point.</param>
            public Segment(double x1, double y1, double x2, double y2)
                : this()
            {
                this.X1 = x1;
                this.Y1 = y1;
                this.X2 = x2;
                this.Y2 = y2;
            }
        }
    }
}
