/*
 * Turns one line into the drawable pieces of its stroke, each returned as a StreamConverter
 * through the IEnumerator pattern. SelectClient, called by the full constructor or after the
 * parameterless one, chooses between two modes: a single solid segment from start to end, or
 * dashing, where the line is clipped to the viewport rectangle and its length is handed to the
 * nested dash enumerator. That enumerator walks the dash array held in the IDashSplittingContext
 * and yields distance ranges along the line, which MoveNext maps back to coordinates. The
 * context's dash index and passed length are updated as it goes, so the pattern carries on across
 * later lines that share the same context.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using Quasalia.Controls.SciChart.Common.Extensions;
using Quasalia.Controls.SciChart.Rendering.Common;

namespace Quasalia.Controls.SciChart.Wpf
{    
    internal sealed class TreeNodeManager : IEnumerator<StreamConverter>
    {
        #region Nested type: TextFileOptions

        /// <summary>
        /// One dash piece, given as distances from the start of the line rather than as
        /// coordinates.
        /// </summary>
        internal struct TextFileOptions
        {
            #region Fields

            internal readonly double Start;
            internal readonly double End;

            #endregion

            #region Constructors

            internal TextFileOptions(double start, double end)
            {
                this.Start = start;
                this.End = end;
            }
            #endregion

        }
        #endregion

        #region Private Fields

        private DashSegmentEnumerator dashSegments = new DashSegmentEnumerator();
        private bool isDashed;
        private bool isLineVisible;
        private double deltaX;
        private double deltaY;
        /// <summary>
        /// Length of the clipped line, used to scale dash distances; it is set only in dashed mode.
        /// </summary>
        private double lineLength;
        /// <summary>
        /// Stays -1 until the solid segment has been returned and then becomes 0, so a solid line
        /// yields exactly one item.
        /// </summary>
        private int solidIndex;
        private Point startPoint;
        private Point endPoint;
        private StreamConverter current;

        #endregion

        #region Constructors

        internal TreeNodeManager(Point start, Point end, Size viewportSize, IDashSplittingContext dashContext)
        {
            SelectClient(start, end, viewportSize, dashContext);
        }

        internal TreeNodeManager()
        {
            // SelectClient must run before enumerating to supply the points and the mode.
            solidIndex = -1;
        }
        #endregion

        #region Properties

        public StreamConverter Current
        {
            get { return current; }
        }

        #endregion

        #region Methods

        public void Dispose()
        {
        }

        object IEnumerator.Current
        {
            get { return current; }
        }

        public bool MoveNext()
        {
            if (isDashed)
            {
                if (lineLength > 0 && dashSegments.MoveNext())
                {
                    TextFileOptions segment = dashSegments.Current;
                    
                    // Distances become coordinates by scaling along the clipped direction: with
                    // lineLength 10, deltaX 6 and deltaY 8, a range from 2 to 5 adds 1.2 to 3.0 in
                    // x and 1.6 to 4.0 in y to the start point.
                    var x1 = this.startPoint.X + segment.Start/lineLength*deltaX;
                    var y1 = this.startPoint.Y + segment.Start/lineLength*deltaY;
                    var x2 = this.startPoint.X + segment.End/lineLength*deltaX;
                    var y2 = this.startPoint.Y + segment.End/lineLength*deltaY;

                    current = new StreamConverter(x1, y1, x2, y2);
                    return true;
                }

                return false;
            }

            if (solidIndex < 0)
            {
                solidIndex++;
                current = new StreamConverter(this.startPoint.X, this.startPoint.Y, this.endPoint.X, this.endPoint.Y);
                return true;
            }

            return false;
        }

        public void Reset()
        {
            // Enumeration cannot restart here; calling SelectClient again resets solidIndex and
            // the dash state instead.
            throw new System.NotSupportedException();
        }

        internal void SelectClient(Point start, Point end, Size viewportSize, IDashSplittingContext dashContext)
        {
            this.isDashed = !EnumerableExtensions.ViewReference<double>(dashContext.StrokeDashArray);

            this.startPoint = start;
            this.endPoint = end;

            Rect dataRect = new Rect(0, 0, viewportSize.Width, viewportSize.Height);
            if (this.isDashed)
            {
                double originX = start.X;
                double originY = start.Y;
                double targetX = end.X;
                double targetY = end.Y;
                // The clip call updates these copies through ref; startPoint, deltaX, deltaY and
                // lineLength then come from the clipped copies.
                this.isLineVisible = ComponentQueue.SearchOptions(dataRect, ref originX, ref originY, ref targetX, ref targetY);
                this.startPoint = new Point(originX, originY);

                deltaX = targetX - originX;
                deltaY = targetY - originY;
                this.lineLength = (float)System.Math.Sqrt(deltaX * deltaX + deltaY * deltaY);

                this.dashSegments.Initialize(this.lineLength, dashContext);
            }
            else
            {
                // Solid lines skip clipping and are always reported visible.
                this.isLineVisible = true;
            }

            // Re-arms the solid path so that a reused instance yields its segment again.
            this.solidIndex = -1;
        }
        #endregion
                        
        #region Nested DashSegmentEnumerator

        /// <summary>
        /// Walks the context's dash array over Length units of line, yielding each dash piece as a
        /// distance range and skipping gaps; the position in the pattern is read from the context
        /// and written back to it.
        /// </summary>
        private sealed class DashSegmentEnumerator : IEnumerator<TextFileOptions>
        {
            #region Constructors

            public DashSegmentEnumerator()
            {
                state = 0;
            }

            #endregion

            #region Properties

            public double Length;
            public IDashSplittingContext Context;
            TextFileOptions current;
            /// <summary>
            /// 0 before the first call, 1 after yielding a whole dash, 2 after yielding a final
            /// partial dash, and -1 once finished.
            /// </summary>
            int state;
            double position;
            double remaining;
            double dashLength;
            double passedLength;
            double restLength;
            bool isDash;
            double segmentStart;
            double partialStart;

            public TextFileOptions Current
            {
                get
                {
                    return current;
                }
            }

            object IEnumerator.Current
            {
                get { return current; }
            }

            #endregion

            #region Methods

            public bool MoveNext()
            {
                switch (state)
                {
                    case 0: // initial
                        state = -1;
                        position = 0;
                        remaining = Length;
                        break;

                    case 1: // after a whole dash
                        state = -1;
                        // The dash just yielded is used up, so the next pattern entry is selected
                        // before continuing.
                        NextDashItem();
                        break;

                    case 2: // after the last partial dash
                        state = -1;
                        return false;

                    default:
                        return false;
                }

                // With dash array {4, 2}, index 0, nothing passed and Length 10, the calls yield 0
                // to 4 and then 6 to 10, then return false, leaving index 1 and passed length 0
                // for the next line.
                while (true)
                {
                    dashLength = Context.StrokeDashArray[Context.StrokeDashArrayIndex];
                    passedLength = Context.StrokeDashArrayItemPassedLength;
                    // This is what is left of the current entry after earlier lines used up
                    // passedLength of it.
                    restLength = dashLength - passedLength;
                    // Even entries are dashes and odd entries are gaps; with an odd-length array
                    // the wrap makes the last entry and entry 0 both dashes.
                    isDash = Context.StrokeDashArrayIndex%2 == 0;

                    // The entry ends within the line or exactly at its end, so it is used up
                    // whole; a gap is skipped and the loop moves on to the next entry.
                    if (remaining >= restLength)
                    {
                        segmentStart = position;
                        position += restLength;
                        remaining -= restLength;

                        if (isDash)
                        {
                            current = new TextFileOptions(segmentStart, position);
                            state = 1;
                            return true;
                        }

                        NextDashItem();
                    }
                    else
                    {
                        partialStart = position;
                        position += remaining;
                        // The line ends inside this entry, so the leftover is stored in the
                        // context and the index is left unchanged; the next line then resumes
                        // partway through the entry.
                        Context.StrokeDashArrayItemPassedLength += remaining;

                        if (!isDash)
                        {
                            // A line that ends inside a gap yields nothing more.
                            return false;
                        }

                        current = new TextFileOptions(partialStart, position);
                        state = 2;
                        return true;
                    }
                }
            }

            private void NextDashItem()
            {
                // Advancing clears the passed length and wraps back to entry 0 after the last
                // entry.
                Context.StrokeDashArrayIndex++;
                Context.StrokeDashArrayItemPassedLength = 0;
                if (Context.StrokeDashArrayIndex >= Context.StrokeDashArray.Length)
                {
                    Context.StrokeDashArrayIndex = 0;
                }
            }

            public void Initialize(double length, IDashSplittingContext context)
            {
                // Resets only the local state machine; the context's index and passed length are
                // kept, so dashing continues from the previous line.
                this.Context = context;
                this.Length = length;
                this.state = 0;
            }

            void IEnumerator.Reset()
            {
                throw new System.NotSupportedException();
            }

            void System.IDisposable.Dispose()
            {
            }

            #endregion
        }
        #endregion
    }
}
