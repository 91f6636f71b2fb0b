/*
 * Computes the outline points of caps and joins for a stroked line, appends them to a StubQueue,
 * and holds the stroke settings they depend on. The four-argument public CopyBuilder emits a cap
 * at one end of a segment. The six-argument one emits the points around a vertex between two
 * segments, using innerJoin or lineJoin depending on the side of the turn. Both build half-width
 * offsets perpendicular to each segment. They delegate arcs to JoinControl and distance-limited
 * corners to the eleven-argument CopyBuilder. IconFactory reaches the setters and getters.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class SolutionInvoker
    {
        /// <summary>
        /// Signed half of the stroke width. Its sign flips the side the outline is offset to.
        /// </summary>
        private double firstFont;
        /// <summary>
        /// Absolute half-width, used for arc precision and for scaling limits.
        /// </summary>
        private double currentValues;
        /// <summary>
        /// Half-width divided by 1024. The join code treats an offset mismatch smaller than this as
        /// a straight continuation.
        /// </summary>
        private double currentId;
        /// <summary>
        /// Limit, in multiples of the half-width, on how far a corner point may lie from its
        /// vertex.
        /// </summary>
        private double containerInstance;
        /// <summary>
        /// Lower bound for the inner-corner multiplier.
        /// </summary>
        private double lineList;
        /// <summary>
        /// Arc precision factor: larger values give more points per arc.
        /// </summary>
        private double parentQuery;

        private CommandFactory lineCap;
        private FunctionResolver lineJoin;
        private GroupCollection innerJoin;

        /// <summary>
        /// Either +1 or -1, matching the sign of firstFont. Arcs and square-cap shifts follow it.
        /// </summary>
        private int widthSign;

        /// <summary>
        /// States stepped through by IconFactory's outline reader. This class only declares them.
        /// </summary>
        public enum PaneInfo
        {
            firstFont,
            currentValues,
            currentId,
            containerInstance,
            lineList,
            parentQuery,
            lastNames,
            logCount,
            sessionToken,
            colorEnabled,
            nextNode
        }

        public SolutionInvoker()
        {
            // Defaults: width 1 (half-width 0.5), limit 4, inner limit 1.01 and arc factor 1.
            firstFont = 0.5;
            currentValues = 0.5;
            currentId = 0.00048828125;
            widthSign = 1;
            containerInstance = 4;
            lineList = 1.01;
            parentQuery = 1;

            lineCap = CommandFactory.firstFont;
            lineJoin = FunctionResolver.firstFont;
            innerJoin = GroupCollection.currentValues;
        }

        public void CopyBuilder(CommandFactory firstFont)
        {
            lineCap = firstFont;
        }

        public void CopyBuilder(FunctionResolver firstFont)
        {
            lineJoin = firstFont;
        }

        public void CopyBuilder(GroupCollection firstFont)
        {
            innerJoin = firstFont;
        }

        public CommandFactory CopyBuilder()
        {
            return lineCap;
        }

        public FunctionResolver bvn()
        {
            return lineJoin;
        }

        public GroupCollection bvo()
        {
            return innerJoin;
        }

        /// <summary>
        /// Stores half of the given width. For example, 3 gives firstFont 1.5, currentValues 1.5,
        /// widthSign +1 and currentId 1.5/1024. An input of -3 gives firstFont -1.5, currentValues
        /// 1.5 and widthSign -1.
        /// </summary>
        public void CopyBuilder(double firstFont)
        {
            this.firstFont = firstFont * 0.5;
            if (this.firstFont < 0)
            {
                currentValues = -this.firstFont;
                widthSign = -1;
            }
            else
            {
                currentValues = this.firstFont;
                widthSign = 1;
            }
            currentId = this.firstFont / 1024;
        }

        public void JoinControl(double firstFont)
        {
            containerInstance = firstFont;
        }

        /// <summary>
        /// Derives the limit from an angle as 1/sin(angle/2). An angle of π/3 gives 2.
        /// </summary>
        public void BuildMenuItem(double firstFont)
        {
            containerInstance = 1.0 / Math.Sin(firstFont * 0.5);
        }

        public void ShowOptions(double firstFont)
        {
            lineList = firstFont;
        }

        public void ResolveGroup(double firstFont)
        {
            parentQuery = firstFont;
        }

        /// <summary>
        /// Returns the full width, undoing the halving in CopyBuilder(double).
        /// </summary>
        public double bvp()
        {
            return firstFont*2.0;
        }

        public double JoinControl()
        {
            return containerInstance;
        }

        public double BuildMenuItem()
        {
            return lineList;
        }

        public double ShowOptions()
        {
            return parentQuery;
        }

        /// <summary>
        /// Emits a cap at currentValues for the segment running toward currentId, whose length is
        /// containerInstance. dx and t are the segment's x and y steps scaled to the half-width, so
        /// (t, -dx) is the perpendicular offset. For the segment (0,0)→(4,0) with half-width 1, t
        /// is 0 and dx is 1, and the plain cap points are (0,1) and (0,-1).
        /// </summary>
        public void CopyBuilder(StubQueue firstFont, ControlType currentValues, ControlType currentId, double containerInstance)
        {
            firstFont.PublishStub();
            double t = (currentId.currentValues - currentValues.currentValues) / containerInstance;
            double dx = (currentId.firstFont - currentValues.firstFont) / containerInstance;
            double r = 0;
            double s = 0;

            t *= this.firstFont;
            dx *= this.firstFont;

            // Every cap kind except CommandFactory.currentId is two straight points.
            // CommandFactory.currentValues also pushes both back by a half-width along the
            // segment, giving a squared-off end. In the example above, that moves the points to
            // (-1,1) and (-1,-1).
            if (lineCap != CommandFactory.currentId)
            {
                if (lineCap == CommandFactory.currentValues)
                {
                    r = dx * widthSign;
                    s = t * widthSign;
                }

                CopyBuilder(firstFont, currentValues.firstFont - t - r, currentValues.currentValues + dx - s);
                CopyBuilder(firstFont, currentValues.firstFont + t - r, currentValues.currentValues - dx - s);
            }
            else
            {
                // CommandFactory.currentId draws a half circle. With half-width 1 and parentQuery
                // 1, acos(1/1.125)*2 ≈ 0.95, so steps = (int)(π/0.95) = 3. arc is then respread to
                // π/4, giving five points in all.
                double arc = Math.Acos(this.currentValues / (this.currentValues + 0.125 / parentQuery)) * 2;
                int steps = (int)(Math.PI / arc);

                arc = Math.PI / (steps + 1);

                CopyBuilder(firstFont, currentValues.firstFont - t, currentValues.currentValues + dx);

                double angle;
                // The sweep starts from the first offset point and runs by increasing angle for a
                // positive width and decreasing angle for a negative one. Either way the half
                // circle bulges backwards, away from the segment.
                if (widthSign > 0)
                {
                    angle = Math.Atan2(dx, -t);
                    angle += arc;
                    for (int i = 0; i < steps; i++)
                    {
                        CopyBuilder(firstFont, currentValues.firstFont + Math.Cos(angle) * this.firstFont, currentValues.currentValues + Math.Sin(angle) * this.firstFont);
                        angle += arc;
                    }
                }
                else
                {
                    angle = Math.Atan2(-dx, t);
                    angle -= arc;
                    for (int i = 0; i < steps; i++)
                    {
                        CopyBuilder(firstFont, currentValues.firstFont + Math.Cos(angle) * this.firstFont, currentValues.currentValues + Math.Sin(angle) * this.firstFont);
                        angle -= arc;
                    }
                }

                CopyBuilder(firstFont, currentValues.firstFont + t, currentValues.currentValues - dx);
            }
        }

        /// <summary>
        /// Emits the points around vertex currentId. The incoming segment runs from currentValues
        /// and has length lineList; the outgoing segment runs to containerInstance and has length
        /// parentQuery. (t1, -dx1) and (t2, -dx2) are the half-width offsets of the incoming and
        /// outgoing segments.
        /// </summary>
        public void CopyBuilder(StubQueue firstFont, ControlType currentValues, ControlType currentId, ControlType containerInstance, double lineList, double parentQuery)
        {
            double t1 = this.firstFont * (currentId.currentValues - currentValues.currentValues) / lineList;
            double dx1 = this.firstFont * (currentId.firstFont - currentValues.firstFont) / lineList;
            double t2 = this.firstFont * (containerInstance.currentValues - currentId.currentValues) / parentQuery;
            double dx2 = this.firstFont * (containerInstance.firstFont - currentId.firstFont) / parentQuery;

            firstFont.PublishStub();

            double ax = currentValues.firstFont;
            double ay = currentValues.currentValues;

            double cx = currentId.firstFont;
            double cy = currentId.currentValues;

            double bx = containerInstance.firstFont;
            double by = containerInstance.currentValues;

            double r = BitmapType.CopyBuilder(ax, ay, cx, cy, bx, by);

            // A nonzero BitmapType.CopyBuilder result whose sign matches the half-width's sign
            // sends the vertex to innerJoin handling. A zero result or the opposite sign goes to
            // lineJoin handling.
            if (r != 0 && (r > 0) == (this.firstFont > 0))
            {
                // The shorter segment length divided by the half-width, raised to at least
                // this.lineList. Lengths 3 and 5 with half-width 1 give 3. Lengths 0.5 and 5 give
                // 0.5, which is raised to 1.01.
                double multiplier = (lineList < parentQuery ? lineList : parentQuery) / this.currentValues;
                if (multiplier < this.lineList)
                {
                    multiplier = this.lineList;
                }
                switch (innerJoin)
                {
                    case GroupCollection.currentValues:
                        CopyBuilder(firstFont, currentValues, currentId, containerInstance, t1, dx1, t2, dx2, FunctionResolver.currentValues, multiplier, 0);
                        break;
                    case GroupCollection.currentId:
                    case GroupCollection.containerInstance:
                        // Squared distance between the two offsets. Below both squared segment
                        // lengths the limited corner is used; otherwise the corner is built from
                        // the offset points and the vertex itself.
                        r = (t1 - t2) * (t1 - t2) + (dx1 - dx2) * (dx1 - dx2);
                        if (r < lineList * lineList && r < parentQuery * parentQuery)
                        {
                            CopyBuilder(firstFont, currentValues, currentId, containerInstance, t1, dx1, t2, dx2, FunctionResolver.currentValues, multiplier, 0);
                        }
                        else
                        {
                            // GroupCollection.currentId writes offset, vertex, offset.
                            // GroupCollection.containerInstance adds an arc between two copies of
                            // the vertex.
                            if (innerJoin == GroupCollection.currentId)
                            {
                                CopyBuilder(firstFont, currentId.firstFont + t1, currentId.currentValues - dx1);
                                CopyBuilder(firstFont, currentId.firstFont, currentId.currentValues);
                                CopyBuilder(firstFont, currentId.firstFont + t2, currentId.currentValues - dx2);
                            }
                            else
                            {
                                CopyBuilder(firstFont, currentId.firstFont + t1, currentId.currentValues - dx1);
                                CopyBuilder(firstFont, currentId.firstFont, currentId.currentValues);
                                JoinControl(firstFont, currentId.firstFont, currentId.currentValues, t2, -dx2, t1, -dx1);
                                CopyBuilder(firstFont, currentId.firstFont, currentId.currentValues);
                                CopyBuilder(firstFont, currentId.firstFont + t2, currentId.currentValues - dx2);
                            }
                        }

                        break;
                    default:
                        CopyBuilder(firstFont, currentId.firstFont + t1, currentId.currentValues - dx1);
                        CopyBuilder(firstFont, currentId.firstFont + t2, currentId.currentValues - dx2);
                        break;
                }
            }
            else
            {
                // Length of the mean of the two offsets. It equals the half-width when both
                // segments point the same way and shrinks toward 0 as the turn doubles back.
                double px = (t1 + t2) / 2;
                double py = (dx1 + dx2) / 2;

                double dx = Math.Sqrt(px * px + py * py);

                if (lineJoin == FunctionResolver.currentId || lineJoin == FunctionResolver.containerInstance)
                {
                    // For these two lineJoin kinds, a nearly straight vertex gets a single point
                    // and the method returns. That point is the crossing of the two offset lines
                    // when BitmapType.JoinControl returns true, and the first offset point
                    // otherwise.
                    if (this.parentQuery * (this.currentValues - dx) < this.currentId)
                    {
                        if (BitmapType.JoinControl(currentValues.firstFont + t1, currentValues.currentValues - dx1, currentId.firstFont + t1, currentId.currentValues - dx1, currentId.firstFont + t2, currentId.currentValues - dx2, containerInstance.firstFont + t2, containerInstance.currentValues - dx2, out px, out py))
                        {
                            CopyBuilder(firstFont, px, py);
                        }
                        else
                        {
                            CopyBuilder(firstFont, currentId.firstFont + t1, currentId.currentValues - dx1);
                        }

                        return;
                    }
                }

                // FunctionResolver.firstFont, currentValues and lineList go to the limited-corner
                // routine with the stored limit and the mean offset length dx.
                // FunctionResolver.currentId draws an arc. Any other value writes just the two
                // offset points.
                switch (lineJoin)
                {
                    case FunctionResolver.firstFont:
                    case FunctionResolver.currentValues:
                    case FunctionResolver.lineList:
                        CopyBuilder(firstFont, currentValues, currentId, containerInstance, t1, dx1, t2, dx2, lineJoin, this.containerInstance, dx);
                        break;
                    case FunctionResolver.currentId:
                        JoinControl(firstFont, currentId.firstFont, currentId.currentValues, t1, -dx1, t2, -dx2);
                        break;
                    default:
                        CopyBuilder(firstFont, currentId.firstFont + t1, currentId.currentValues - dx1);
                        CopyBuilder(firstFont, currentId.firstFont + t2, currentId.currentValues - dx2);
                        break;
                }
            }
        }


        private void CopyBuilder(StubQueue firstFont, double currentValues, double currentId)
        {
            firstFont.ShowOptions(new ContextStack(currentValues, currentId));
        }

        /// <summary>
        /// Appends an arc around (currentValues, currentId), running from offset
        /// (containerInstance, lineList) to offset (parentQuery, lastNames). The step angle follows
        /// the same rule as the round cap.
        /// </summary>
        private void JoinControl(StubQueue firstFont, double currentValues, double currentId, double containerInstance, double lineList, double parentQuery, double lastNames)
        {
            double angle1 = Math.Atan2(lineList * widthSign, containerInstance * widthSign);
            double angle2 = Math.Atan2(lastNames * widthSign, parentQuery * widthSign);
            double delta = angle1 - angle2;

            delta = Math.Acos(this.currentValues / (this.currentValues + 0.125 / this.parentQuery)) * 2;

            // The arc is written as the start point, then steps intermediate points, then the end
            // point, so it always begins and ends exactly on both offsets.
            CopyBuilder(firstFont, currentValues + containerInstance, currentId + lineList);

            int steps;

            if (widthSign > 0)
            {
                // Keeps angle2 - angle1 positive in the sweep direction. For example, angle1 of 3
                // and angle2 of -3 give angle2 ≈ 3.28, a sweep of about 0.28 rad.
                if (angle1 > angle2)
                {
                    angle2 += 2 * Math.PI;
                }

                // steps is the number of whole step angles that fit in the sweep. The step is then
                // respread so that steps+1 equal parts fill the sweep exactly; a small sweep can
                // leave no intermediate points.
                steps = (int) ((angle2 - angle1) / delta);
                delta = (angle2 - angle1) / (steps + 1);
                angle1 += delta;
                for (int i = 0; i < steps; i++)
                {
                    CopyBuilder(firstFont, currentValues + Math.Cos(angle1) * this.firstFont, currentId + Math.Sin(angle1) * this.firstFont);
                    angle1 += delta;
                }
            }
            else
            {
                if (angle1 < angle2)
                {
                    angle2 -= 2 * Math.PI;
                }
                
                steps = (int) ((angle1 - angle2)/ delta);
                delta = (angle1 - angle2) / (steps + 1);
                angle1 -= delta;
                for (int i = 0; i < steps; i++)
                {
                    CopyBuilder(firstFont, currentValues + Math.Cos(angle1)*this.firstFont, currentId + Math.Sin(angle1)*this.firstFont);
                    angle1 -= delta;
                }
            }

            CopyBuilder(firstFont, currentValues + parentQuery, currentId + lastNames);
        }

        /// <summary>
        /// Emits a corner whose distance from vertex currentId is limited. g, the half-width times
        /// colorEnabled, is the furthest allowed distance, and nextNode is the mean offset length
        /// passed in. firstHalfOnly stays true until a corner point is written. secondHalfOnly
        /// stays true while the two offset lines give no intersection.
        /// </summary>
        private void CopyBuilder(StubQueue firstFont, ControlType currentValues, ControlType currentId, ControlType containerInstance, double lineList, double parentQuery, double lastNames, double logCount, FunctionResolver sessionToken, double colorEnabled, double nextNode)
        {
            double px = currentId.firstFont;
            double py = currentId.currentValues;
            double s = 1;
            double g = this.currentValues * colorEnabled;
            bool firstHalfOnly = true;
            bool secondHalfOnly = true;

            if (BitmapType.JoinControl(currentValues.firstFont + lineList, currentValues.currentValues - parentQuery, currentId.firstFont + lineList, currentId.currentValues - parentQuery, currentId.firstFont + lastNames, currentId.currentValues - logCount, containerInstance.firstFont + lastNames, containerInstance.currentValues - logCount, out px, out py))
            {
                // s is BitmapType.JoinControl's value for the vertex and the intersection. When s
                // is within g, the intersection alone forms the corner.
                s = BitmapType.JoinControl(currentId.firstFont, currentId.currentValues, px, py);
                if (s <= g)
                {
                    CopyBuilder(firstFont, px, py);
                    firstHalfOnly = false;
                }

                secondHalfOnly = false;
            }
            else
            {
                // No intersection: the first offset point is still written when the two
                // BitmapType.CopyBuilder tests against it give results of the same sign.
                double cpx = currentId.firstFont + lineList;
                double cpy = currentId.currentValues - parentQuery;
                if ((BitmapType.CopyBuilder(currentValues.firstFont, currentValues.currentValues, currentId.firstFont, currentId.currentValues, cpx, cpy) < 0) == (BitmapType.CopyBuilder(currentId.firstFont, currentId.currentValues, containerInstance.firstFont, containerInstance.currentValues, cpx, cpy) < 0))
                {
                    CopyBuilder(firstFont, currentId.firstFont + lineList, currentId.currentValues - parentQuery);
                    firstHalfOnly = false;
                }
            }

            // Fallback when no corner point was written: FunctionResolver.currentValues writes
            // both offset points, FunctionResolver.lineList writes an arc, and other kinds write a
            // clipped corner.
            if (firstHalfOnly)
            {
                switch (sessionToken)
                {
                    case FunctionResolver.currentValues:
                        CopyBuilder(firstFont, currentId.firstFont+lineList, currentId.currentValues - parentQuery);
                        CopyBuilder(firstFont, currentId.firstFont + lastNames, currentId.currentValues - logCount);
                        break;
                    case FunctionResolver.lineList:
                        JoinControl(firstFont, currentId.firstFont, currentId.currentValues, lineList, -parentQuery,
                            lastNames, -logCount);
                        break;
                    default:
                        if (secondHalfOnly)
                        {
                            // Without an intersection, each offset point is pushed along its
                            // segment by colorEnabled times the offset length, signed by
                            // widthSign.
                            colorEnabled *= widthSign;
                            CopyBuilder(firstFont, currentId.firstFont + lineList + parentQuery*colorEnabled,
                                currentId.currentValues - parentQuery + lineList*colorEnabled);
                            CopyBuilder(firstFont, currentId.firstFont + lastNames - logCount*colorEnabled,
                                currentId.currentValues - logCount - lastNames*colorEnabled);
                        }
                        else
                        {
                            double halfx = currentId.firstFont + lineList;
                            double halfy = currentId.currentValues - parentQuery;

                            double nextx = currentId.firstFont + lastNames;
                            double nexty = currentId.currentValues - logCount;

                            // s becomes the fraction of the way from each offset point to the
                            // intersection at which the corner is cut. With g 4, nextNode 0.5 and
                            // s 5, the fraction is 3.5/4.5 ≈ 0.78.
                            s = (g - nextNode) / (s - nextNode);

                            CopyBuilder(firstFont, halfx + (px - halfx)*s, halfy + (py - halfy)*s);
                            CopyBuilder(firstFont, nextx + (px - nextx)*s, nexty + (py - nexty)*s);
                        }

                        break;
                }
            }
        }
    }
}
