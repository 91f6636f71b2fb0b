/*
 * Writes scatter markers as one 8-byte position vertex each, in PointList batches. Marker size,
 * pen and fill colors and half the stroke thickness go in the batch constants. Markers no larger
 * than 1 by 1 use one technique and larger markers use another. The multi-point overload opens a
 * batch before writing and opens a new one after each flush. The single-point overload extends the
 * last batch when that batch was made with the same pen object.
 */
using System;
using System.Collections.Generic;

using Quasalia.Controls.SciChart.Rendering.Common;

using SharpDX.Direct3D;
using SharpDX.Direct3D10;

using Point = System.Windows.Point;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal class TextFileTree : ActivatorManager
    {
        #region Constructors
        public TextFileTree(int bufferSize, Device device, Effect effect)
            : base(bufferSize, device, effect)
        {
        }
        #endregion

        #region Methods

        public void BuildMenuItem(float pointWidth, float pointHeight, IEnumerable<System.Windows.Point> points, IBrush2D fillBrush, IPen2D strokePen)
        {
            // Throws unless the pen is a ClientInvoker, the brush is a ClientDesigner and a
            // mapping is open.
            ClientInvoker pen = strokePen as ClientInvoker;
            if(pen == null)
            {
                throw new ArgumentException();
            }
            ClientDesigner brush = fillBrush as ClientDesigner;
            if (brush == null)
            {
                throw new ArgumentException();
            }
            if (this.eh == null)
            {
                throw new InvalidOperationException();
            }

            // Half the stroke thickness, so 3 gives 1.5; unlike lines, nothing is held back for
            // antialiasing.
            var strokeThickness = strokePen.StrokeThickness / 2.0f;
            var penColorCode = pen.CopyBuilder();
            var brushColorCode = brush.CopyBuilder();

            ToolbarDesigner constants = new ToolbarDesigner
                {
                    HalfOfThickness = strokeThickness, 
                    ViewportHeight = (float) this.ViewportSize.Height,
                    ViewportWidth = (float) this.ViewportSize.Width,
                    SpriteOrPrimitiveWidth = pointWidth,
                    SpriteOrPrimitiveHeight = pointHeight,
                    Color = penColorCode,
                    FillColor = brushColorCode,
                };

            var technique = pointWidth <= 1.0f && pointHeight <= 1.0f
                                ? ProcessLoader.categoryCount
                                : ProcessLoader.nextNode;

            var res = new RegistryOptions
            {
                ez = technique,
                fa = PrimitiveTopology.PointList,
                firstFont = this.ei,
                currentValues = 0,
                fb = constants,
                Pen = strokePen
            };
            // The batch is added before any point is written, so an empty sequence leaves a batch
            // with count 0.
            this.ek.Add(res);

            foreach (Point item in points)
            {
                // When the buffer is full, the flush draws the current batch with its count so
                // far. res is then replaced by a batch starting in the fresh mapping, so later
                // increments go to it. With an empty buffer of 1000 vertices, 2500 points make
                // batches of 1000, 1000 and 500, and the first two are drawn inside this loop.
                if (this.RemainingVertexCapacity < 1)
                {
                    this.ResolveImage();
                    this.ResolveGroup();

                    res = new RegistryOptions
                    {
                        ez = technique,
                        fa = PrimitiveTopology.PointList,
                        firstFont = this.ei,
                        currentValues = 0,
                        fb = constants,
                        Pen = strokePen
                    };
                    this.ek.Add(res);
                }

                this.BuildMenuItem(item);
                res.currentValues++;
            }
        }

        public void BuildMenuItem(double pointWidth, double pointHeight, Point point, IBrush2D fillBrush, IPen2D strokePen)
        {
            ClientInvoker pen = strokePen as ClientInvoker;
            if (pen == null)
            {
                throw new ArgumentException();
            }
            ClientDesigner brush = fillBrush as ClientDesigner;
            if (brush == null)
            {
                throw new ArgumentException();
            }
            if (this.eh == null)
            {
                throw new InvalidOperationException();
            }

            var isAntialiased = strokePen.Antialiased;

            var strokeThickness = strokePen.StrokeThickness / 2.0f;
            var penColorCode = pen.CopyBuilder();
            var brushColorCode = brush.CopyBuilder();

            ToolbarDesigner constants = new ToolbarDesigner
                {
                    HalfOfThickness = strokeThickness, 
                    ViewportHeight = (float) this.ViewportSize.Height,
                    ViewportWidth = (float) this.ViewportSize.Width,
                    SpriteOrPrimitiveWidth = (float) pointWidth,
                    SpriteOrPrimitiveHeight = (float) pointHeight,
                    Color = penColorCode,
                    FillColor = brushColorCode,
                };

            // The room check comes before start is read, so start is 0 after a flush.
            if (this.RemainingVertexCapacity < 1)
            {
                this.ResolveImage();
                this.ResolveGroup();
            }

            Int32 start = this.ei;

            this.BuildMenuItem(point);

            ProcessLoader technique = pointWidth <= 1.0f && pointHeight <= 1.0f
                                ? ProcessLoader.categoryCount
                                : ProcessLoader.nextNode;

            RegistryOptions last = this.BuildMenuItem();
            if (last != null)
            {
                // Only pen identity is compared, by reference. A point sharing the pen object
                // joins the last batch under that batch's constants and technique, while an equal
                // but distinct pen starts a new batch. The new vertex sits right after the last
                // batch because every batch here ends at ei.
                if (Object.ReferenceEquals(last.Pen, strokePen))
                {
                    last.currentValues++;
                    return;
                }
            }

            this.ek.Add(new RegistryOptions
            {
                ez = technique,
                fa = PrimitiveTopology.PointList,
                firstFont = start,
                currentValues = 1,
                fb = constants,
                Pen = strokePen
            });
        }
        #endregion
    }
}
