/*
 * Supplies 2D geometry on WPF Point values: distances, dot and cross products, side-of-line and
 * point-in-triangle tests, segment intersection, collinearity, and bounds checks against a Size.
 * Intersection is the main entry. It first sorts segments by whether they collapse to a single
 * point and hands those cases to GetPointsIntersection and GetPointSegmentIntersection. Otherwise it solves the parametric line
 * equations, falling back to GetIntersection and ClampToUnitRange to project one segment onto the
 * other when they are collinear. RelativePosition and CrossProduct are shared by the triangle
 * test and the collapsed-segment cases, and every member is static with no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static partial class PointUtil
    {
        #region Helper structures

        /// <summary>
        /// Plain value type holding two endpoints as raw coordinates, and Intersection reads these
        /// fields directly.
        /// </summary>
        internal struct LineSegment
        {
            internal double X1;
            internal double Y1;
            internal double X2;
            internal double Y2;

            public LineSegment(Point start, Point end) : this(start.X, start.Y, end.X, end.Y)
            {
            }

            /// <summary>
            /// Chaining to this() zero-initializes the struct, which the language requires here
            /// before fields are assigned in a struct constructor.
            /// </summary>
            public LineSegment(double x1, double y1, double x2, double y2)
                : this()
            {
                this.X1 = x1;
                this.Y1 = y1;
                this.X2 = x2;
                this.Y2 = y2;
            }
        }

        #endregion

        #region Intersection and relative position Region

        /// <summary>
        /// Compute the distance between the two points
        /// </summary>
        /// <returns>The euclidian distance between the two points</returns>
        internal static double Distance(Point first, Point second)
        {
            var dx = first.X - second.X;
            var dy = first.Y - second.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Inner method which computes the dot product between the vector AB and BC
        /// </summary>
        /// <param name="a">The first point of teh segmenr</param>
        /// <param name="b">The common point between the vector couple</param>
        /// <param name="c">THe last end point of the second segment</param>
        /// <returns>The dot product between the two vectors</returns>
        private static double DotProduct(Point a, Point b, Point c)
        {
            // The second vector is c minus b, the direction from b to c. The product is therefore
            // positive when c lies beyond b along the direction from a to b, and RelativePosition
            // relies on that sign.
            var ab = new Point();
            var bc = new Point();

            ab.X = b.X - a.X;
            ab.Y = b.Y - a.Y;

            bc.X = c.X - b.X;
            bc.Y = c.Y - b.Y;

            // dot product
            return ab.X * bc.X + ab.Y * bc.Y;
        }

        /// <summary>
        /// Method which computes the cross-product of the vectors AB and AC (more like a direction appoach)
        /// </summary>
        private static double CrossProduct(Point a, Point b, Point c)
        {
            // Returns twice the signed area of triangle a, b, c. For example, a = (0, 0), b = (1,
            // 0), c = (0, 1) gives 1*1 - 0*0 = 1, which is positive for a counterclockwise turn in
            // a y-up frame; WPF's y axis points down, so on screen the sign appears mirrored.
            return (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
        }

        /// <summary>
        /// Checks if the given point is lying on the left side of the path defined by the last two other pooints
        /// </summary>
        /// <param name="point">The point which will be checked</param>
        /// <param name="pathStart">The startpoint of the path</param>
        /// <param name="pathEnd">The endpoint of the path</param>
        /// <returns>true - the given point is lying within the left side of the path</returns>
        /// <remarks>If the cross product is greater than 0, the point is lying at left side.</remarks>
        internal static bool LeftSideCheck(Point point, Point pathStart, Point pathEnd)
        {
            // A point exactly on the line gives zero and counts as not left.
            return CrossProduct(pathStart, pathEnd, point) > 0;
        }

        /// <summary>
        /// Checks if the given point is within the given triangle
        /// </summary>
        /// <param name="point">The point which must be checked</param>
        /// <param name="firstLineStart">The start of the first segment of the triangle</param>
        /// <param name="firstLineEnd">The end of the first segment/start of the second segment</param>
        /// <param name="secondLineEnd">THe end of the second segment/start of the last segment</param>
        /// <returns>true - the given point is inside of the triangle</returns>
        internal static bool IsTriangleContaining(Point point, Point firstLineStart, Point firstLineEnd, Point secondLineEnd)
        {
            // All three vertices are equal, so the triangle is a single point and only that exact
            // point is inside.
            if (firstLineStart == firstLineEnd && firstLineEnd == secondLineEnd)
            {
                return point == firstLineStart;
            }
            // Both sides are non-degenerate here. A case with exactly one repeated adjacent vertex
            // falls through to the final segment test.
            if (firstLineStart != firstLineEnd && firstLineEnd != secondLineEnd)
            {
                // Equal first and last vertices make the triangle a doubled segment. The point is
                // inside only if its clamped distance to that segment is below double.Epsilon,
                // which in effect means zero.
                if (firstLineStart == secondLineEnd)
                {
                    return (RelativePosition(point, firstLineStart, firstLineEnd, true) < double.Epsilon);
                }
                // The point is inside unless the three edge cross products take both signs, for
                // either winding order. A zero cross product fits either side, so a point exactly
                // on an edge is accepted.
                double firstEdge = CrossProduct(point, firstLineStart, firstLineEnd);
                double secondEdge = CrossProduct(point, firstLineEnd, secondLineEnd);
                double thirdEdge = CrossProduct(point, secondLineEnd, firstLineStart);

                return !((firstEdge < -double.Epsilon || secondEdge < -double.Epsilon || thirdEdge < -double.Epsilon) &&
                         (firstEdge > double.Epsilon || secondEdge > double.Epsilon || thirdEdge > double.Epsilon));
            }
            // One side has collapsed, leaving a segment from the first to the last vertex. For
            // example, vertices (0, 0), (0, 0), (4, 0) test the point against the segment from (0,
            // 0) to (4, 0).
            return RelativePosition(point, firstLineStart, secondLineEnd, true) < double.Epsilon;
        }      

        /// <summary>
        /// Perpendicular distance is |cross| divided by the segment length; with normalizeOutput, a
        /// point projecting past lineEnd (first dot product positive) or before lineStart (second)
        /// gets the distance to that endpoint instead, giving distance to the segment. For example,
        /// segment (0, 0)-(2, 0) and point (3, 1) give dot 2 &gt; 0, so sqrt(2) is returned rather
        /// than the line distance 1. Every caller here passes distinct endpoints, because equal
        /// ones would give 0/0.
        /// </summary>
        internal static double RelativePosition(Point point, Point lineStart, Point lineEnd, bool normalizeOutput = true)
        {
            double lineDistance = CrossProduct(lineStart, lineEnd, point) / Distance(lineStart, lineEnd);
            if (normalizeOutput)
            {
                double pastEndDot = DotProduct(lineStart, lineEnd, point);
                if (pastEndDot > 0)
                {
                    return Distance(lineEnd, point);
                }
                double beforeStartDot = DotProduct(lineEnd, lineStart, point);
                if (beforeStartDot > 0)
                {
                    return Distance(lineStart, point);
                }
            }
            return Math.Abs(lineDistance);
        }

        /// <summary>
        /// Each flag is true when that segment's endpoints coincide. The three early branches cover
        /// point-point, point-segment and segment-point before the general solve.
        /// </summary>
        internal static bool Intersection(LineSegment firstSegment, LineSegment secondSegment, out Point intersection)
        {
            bool isFirstSegmentPoint = Degenerate(firstSegment);
            bool isSecondSegmentPoint = Degenerate(secondSegment);

            if (isFirstSegmentPoint)
            {
                if (isSecondSegmentPoint)
                {
                    // Both segments are points, so they intersect only when their start points
                    // coincide.
                    return GetPointsIntersection(firstSegment, secondSegment, out intersection);
                }
            }

            if (isFirstSegmentPoint)
            {
                // The first segment is a point and the second is a real segment, so GetPointSegmentIntersection
                // checks whether that point lies on the segment.
                return GetPointSegmentIntersection(firstSegment, secondSegment, out intersection);
            }

            if (isSecondSegmentPoint)
            {
                // The arguments are swapped so the point-like segment always comes first.
                return GetPointSegmentIntersection(secondSegment, firstSegment, out intersection);
            }

            // With P on the first segment as P1 + s*(P2 - P1) and Q on the second as Q1 + t*(Q2 -
            // Q1), denomt is the cross product of the two directions. It is zero when the
            // directions are parallel.
            double denomt = (secondSegment.Y2 - secondSegment.Y1) * (firstSegment.X2 - firstSegment.X1)
                          - (secondSegment.X2 - secondSegment.X1) * (firstSegment.Y2 - firstSegment.Y1);

            double nums = (secondSegment.X2 - secondSegment.X1) * (firstSegment.Y1 - secondSegment.Y1)
                      - (secondSegment.Y2 - secondSegment.Y1) * (firstSegment.X1 - secondSegment.X1);

            double numt = (firstSegment.X2 - firstSegment.X1) * (firstSegment.Y1 - secondSegment.Y1)
                      - (firstSegment.Y2 - firstSegment.Y1) * (firstSegment.X1 - secondSegment.X1);

            // nums is zero when the first start lies on the second segment's line, and numt is
            // zero when the second start lies on the first's. When also parallel, the overlap is found by
            // projecting. For example, (0, 0)-(4, 0) with (2, 0)-(6, 0) gives fractions 0.5 and
            // 1.5, clipped to [0.5, 1], returning (2, 0). An empty result falls through to the
            // checks below.
            if (denomt == 0 && (nums == 0 || numt == 0))
            {
                Point[] points = GetIntersection(new Point(firstSegment.X1, firstSegment.Y1),
                                                       new Point(firstSegment.X2, firstSegment.Y2),
                                                       new Point(secondSegment.X1, secondSegment.Y1),
                                                       new Point(secondSegment.X2, secondSegment.Y2));
                if (points.Length > 0)
                {
                    intersection = points[0];
                    return true;
                }
            }
            // Parallel lines that gave no overlap above report no intersection.
            if (denomt == 0)
            {
                intersection = new Point();
                return false;
            }

            // s and t place the crossing along each segment as fractions of its length. For
            // example, (0, 0)-(2, 2) against (0, 2)-(2, 0) gives denomt = -8 and nums = numt = -4,
            // so s = t = 0.5 and the point is (1, 1).
            double s = nums / denomt;
            double t = numt / denomt;

            if (s >= 0 && s <= 1 && t >= 0 && t <= 1)
            {
                double x = firstSegment.X1 + s * (firstSegment.X2 - firstSegment.X1);
                double y = firstSegment.Y1 + s * (firstSegment.Y2 - firstSegment.Y1);
                intersection = new Point(x, y);
                return true;
            }

            intersection = new Point();
            return false;//the intersection is not on the segments
        }

        /// <summary>
        /// True only when both coordinate differences are below double.Epsilon, the smallest
        /// positive double, so in effect only when the endpoints are equal.
        /// </summary>
        private static bool Degenerate(LineSegment segment)
        {
            return Math.Abs(segment.X1 - segment.X2) < double.Epsilon && 
                   Math.Abs(segment.Y1 - segment.Y2) < double.Epsilon;
        }

        /// <summary>
        /// Handles the case where both segments are points. It reports the first point and succeeds
        /// only when the start points are exactly equal, and the out value is set even on failure.
        /// </summary>
        private static bool GetPointsIntersection(LineSegment firstSegment, LineSegment secondSegment, out Point intersection)
        {
            Point firstStart = new Point(firstSegment.X1, firstSegment.Y1);
            Point secondStart = new Point(secondSegment.X1, secondSegment.Y1);

            intersection = new Point(firstStart.X, firstStart.Y);

            return Distance(firstStart, secondStart).CompareTo(0d) == 0;
        }

        /// <summary>
        /// Handles the case where only the first segment is a point. It succeeds when
        /// RelativePosition's clamped distance from that point to the second segment is exactly
        /// zero, and the point is returned either way.
        /// </summary>
        private static bool GetPointSegmentIntersection(LineSegment firstSegment, LineSegment secondSegment, out Point intersection)
        {
            Point firstStart = new Point(firstSegment.X1, firstSegment.Y1);
            Point secondStart = new Point(secondSegment.X1, secondSegment.Y1);
            Point secondEnd = new Point(secondSegment.X2, secondSegment.Y2);

            intersection = new Point(firstStart.X, firstStart.Y);

            return RelativePosition(firstStart, secondStart, secondEnd, true).CompareTo(0d) == 0;
        }        

        #region Helper extention methods

        /// <summary>
        /// Expresses the second segment's endpoints as fractions along the first, measured on the
        /// axis the first segment spans more, so the division uses the larger delta. It then clips
        /// the fractions to [0, 1] and maps them back to points on the first segment. The other
        /// coordinate is not compared.
        /// </summary>
        private static Point[] GetIntersection(Point firstSegmentStart, Point firstSegmentEnd, Point secondSegmentStart, Point secondSegmentEnd)
        {
            double startFraction;
            double endFraction;
            double dx = firstSegmentEnd.X - firstSegmentStart.X;
            double dy = firstSegmentEnd.Y - firstSegmentStart.Y;

            if (Math.Abs(dx) > Math.Abs(dy))
            {
                startFraction = (secondSegmentStart.X - firstSegmentStart.X) / dx;
                endFraction = (secondSegmentEnd.X - firstSegmentStart.X) / dx;
            }
            else
            {
                startFraction = (secondSegmentStart.Y - firstSegmentStart.Y) / dy;
                endFraction = (secondSegmentEnd.Y - firstSegmentStart.Y) / dy;
            }

            var intersectionPoints = new List<Point>();
            var fractions = ClampToUnitRange(startFraction, endFraction);

            double x;
            double y;

            foreach (var coefficient in fractions)
            {
                // Linear interpolation, where coefficient 0 gives the first segment's start and 1
                // gives its end.
                x = firstSegmentEnd.X * coefficient + firstSegmentStart.X * (1 - coefficient);
                y = firstSegmentEnd.Y * coefficient + firstSegmentStart.Y * (1 - coefficient);

                intersectionPoints.Add(new Point(x, y));
            }
            return intersectionPoints.ToArray();
        }

        /// <summary>
        /// Method which computes the overlap of the given fractions with the interval [0; 1]
        /// </summary>
        /// <param name="firstCoefficientValue">The first fraction</param>
        /// <param name="secondCoefficientValue">The second fraction</param>
        /// <returns>Returns the list of intervals</returns>
        private static double[] ClampToUnitRange(double firstCoefficientValue, double secondCoefficientValue)
        {
            // Orders the fractions so the second segment may run either way, then intersects them
            // with [0, 1]. For example, 1.5 and 0.5 give [0.5, 1], -1 and -0.2 give an empty
            // array, and 1 and 3 give the single value 1.
            double tmin = Math.Min(firstCoefficientValue, secondCoefficientValue);
            double tmax = Math.Max(firstCoefficientValue, secondCoefficientValue);

            double firstCoefficient = Math.Max(0, tmin);
            double secondCoefficient = Math.Min(1, tmax);

            if (firstCoefficient > secondCoefficient)
            {
                // no intervals, return empty
                return new double[0];
            }
            if (firstCoefficient == secondCoefficient)
            {
                // single interval ( the same coefficients )
                return new double[1] { firstCoefficient };
            }
            // Otherwise - create an interval
            return new double[2] { firstCoefficient, secondCoefficient };
        }

        #endregion

        /// <summary>
        /// Checks if the three points lie on one line
        /// </summary>
        /// <returns>true - the points are collinear</returns>
        internal static bool AreCollinear(Point first, Point second, Point third)
        {
            // The expression is twice the signed triangle area and is compared with zero exactly,
            // with no tolerance. For example, (0, 0), (1, 1), (2, 2) gives 0 + 1*(2 - 0) + 2*(0 -
            // 1) = 0.
            return (first.X * (second.Y - third.Y) + second.X * (third.Y - first.Y) + third.X * (first.Y - second.Y)).Equals(0d);
        }

        #endregion
        #region Extension methods

        /// <summary>
        /// True when the point lies in the closed rectangle from (0, 0) to (Width, Height), edges
        /// included.
        /// </summary>
        internal static bool Intersection(this Point point, Size size)
        {
            return point.X >= 0 && point.X <= size.Width &&
                   point.Y >= 0 && point.Y <= size.Height;
        }

        /// <summary>
        /// Point is a struct passed by value, so the caller's variable is unchanged and the clamped
        /// copy is returned. Each margin widens the area on both sides; for example, width 100 with
        /// horizontalMargin 10 lets X range from -10 to 110. verticalMargin comes before
        /// horizontalMargin in the parameter list.
        /// </summary>
        internal static Point Clamp(this Point point, Size size, int verticalMargin = 0, int horizontalMargin = 0)
        {
            double maxX = size.Width + horizontalMargin;
            double maxY = size.Height + verticalMargin;

            if (point.X < -horizontalMargin)
            {
                point.X = -horizontalMargin;
            }
            else if (point.X > maxX)
            {
                point.X = maxX;
            }

            if (point.Y < -verticalMargin)
            {
                point.Y = -verticalMargin;
            }
            else if (point.Y > maxY)
            {
                point.Y = maxY;
            }

            return point;
        }

        #endregion
    }
}
