/*
 * Turns ellipse draw calls into point-list vertices in the shared 2D vertex buffer, one textured
 * vertex per angular segment, and records them as PrimitiveInfo entries whose shader constants
 * carry viewport, size, stroke and fill. DrawEllipses hands each centre to DrawEllipse.
 * DrawEllipse sizes the segment count from the area, calls End and Begin when capacity runs short,
 * writes the vertices, then either extends the previous primitive or adds a new one. Initialize
 * must build the input layout from technique 10 before drawing; each vertex is a 2-float position
 * plus a 4-float texture coordinate, 24 bytes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Quasalia.Controls.SciChart.Rendering.Common;
using Quasalia.Controls.ValvoLor.Engine2D.Data;
using Quasalia.Controls.ValvoLor.Engine2D.Drawables;
using Quasalia.Controls.ValvoLor.Rendering;
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D10;
using SharpDX.DXGI;

namespace Quasalia.Controls.ValvoLor.Context.D3D10.RenderBuffers
{
    internal class Direct3D10EllipsesRenderBuffer : Direct3D10RenderContextBuffer
    {
        private const int _iNumSlices = 32;

        public Direct3D10EllipsesRenderBuffer(int iMemoryREquired, Device device, Effect effect) :
            base(iMemoryREquired, device, effect)
        {
        }

        public override void Initialize()
        {
            var technique = _effect.GetTechniqueByIndex(10);
            var pass = technique.GetPassByIndex(0);
            var shaderSignature = pass.Description.Signature;

            _inputLayout = new InputLayout(_device, shaderSignature, new[]
                {
                    new InputElement("POSITION", 0, Format.R32G32_Float, 0, 0),
                    new InputElement("TEXCOORD", 0, Format.R32G32B32A32_Float, Vector2.SizeInBytes, 0),
                });
        }

        public override int GetVertexByteSize()
        {
            return Vector2.SizeInBytes + Vector4.SizeInBytes; // position, texture coord
        }

        /// <summary>
        /// The float sizes widen to double on each call, and the same pen, brush and size for every
        /// centre lets consecutive ellipses merge into one primitive.
        /// </summary>
        public void DrawEllipses(float width, float height, IEnumerable<Point> centres, IBrush2D brush, IPen2D pen)
        {
            foreach (Point center in centres)
            {
                DrawEllipse(width, height, center, brush, pen);
            }
        }

        public void DrawEllipse(double width, double height, Point center, IBrush2D brush, IPen2D pen)
        {
            // Pen and brush must be the concrete Pen2D and Brush2D types and the vertex buffer
            // stream must exist, or an exception is thrown before anything is written.
            Pen2D pen2D = pen as Pen2D;
            if (pen2D == null)
            {
                throw new ArgumentException();
            }

            Brush2D brush2D = brush as Brush2D;
            if (brush2D == null)
            {
                throw new ArgumentException();
            }

            if (_vertexBufferStream == null)
            {
                throw new InvalidOperationException();
            }

            bool antialiased = pen.Antialiased;

            Vector4 colorVector = pen2D.GetColor();
            Vector4 fillColorVector = brush2D.GetColor();

            DrawingConstantsForShaders visualParams = new DrawingConstantsForShaders
                {
                    ViewportHeight = (float) ViewportSize.Height,
                    ViewportWidth = (float) ViewportSize.Width,
                    SpriteOrPrimitiveWidth = (float) width,
                    SpriteOrPrimitiveHeight = (float) height,
                    Color = colorVector,
                    HalfOfThickness = pen.StrokeThickness / 2,
                    FillColor = fillColorVector,
                    SmoothBorderThickness = pen.Antialiased ? 1f : 0,
                };

            // Segment count grows with width times height: 14 plus the product divided by 148,
            // truncated, so 20 by 10 gives 200/148 = 1 and 15 segments, and 100 by 100 gives 14 +
            // 67 = 81.
            float halfOfTheArea = (float) (width*height);
            int totalNumVertices = 14 + (int) (halfOfTheArea/148); // approximation
            RenderingTechniqueIndex2D renderingTechIndex = RenderingTechniqueIndex2D.Render_Ellipses;

            // A shape no larger than one unit in both directions becomes a single vertex drawn
            // with the points technique.
            if (width <= 1 && height <= 1)
            {
                renderingTechIndex = RenderingTechniqueIndex2D.Render_Points;
                totalNumVertices = 1;
            }

            float totalAngle = 6.28318f;
            // The step splits roughly 2π evenly, about 0.419 radians for 15 segments.
            float _step = totalAngle/totalNumVertices;

            // we need to flush state
            if (VertexCountRemainingInBuffer < totalNumVertices)
            {
                // The check runs before any vertex is written, so all of this ellipse's vertices
                // go in after the End and Begin pair.
                End();
                Begin();
            }

            int startVertex = _currentVertexIndex;

            float a = (float) width*0.5f;
            float b = (float) height*0.5f;

            // Each segment spans angle to angle2, and its radius blends the semi-axes by |sin|,
            // giving a at angle 0 and b at π/2; with a = 10 and b = 5, angle π/6 has |sin| = 0.5
            // and radius 7.5.
            for (int i = 0; i < totalNumVertices; i++)
            {
                float angle = i*_step;
                float angle2 = (i + 1)*_step;

                var sin1 = (float) Math.Abs(Math.Sin(angle));
                var sin2 = (float) Math.Abs(Math.Sin(angle2));

                float xScaled = b*sin1 + a*(1 - sin1);
                float xScaled2 = b*sin2 + a*(1 - sin2);

                AddTexturedVertex(center, xScaled, xScaled2, angle, angle2);
            }

            // The pen is compared by reference and the fill colour with Equals; viewport and other
            // constants are not compared, so a grown primitive keeps the constants it was created
            // with.
            PrimitiveInfo previousPrimitive = GetPreviousPrimitive();
            // Consecutive ellipses with the same pen, technique, size and brush grow the previous
            // primitive instead of adding a new one.
            if (previousPrimitive != null
                && previousPrimitive.Pen == pen
                && previousPrimitive.RenderingTechniqueIndex == renderingTechIndex
                && previousPrimitive.DrawingConstantsForShaders.SpriteOrPrimitiveWidth == visualParams.SpriteOrPrimitiveWidth
                && previousPrimitive.DrawingConstantsForShaders.SpriteOrPrimitiveHeight == visualParams.SpriteOrPrimitiveHeight
                && previousPrimitive.DrawingConstantsForShaders.FillColor.Equals(visualParams.FillColor))
            {
                previousPrimitive.VertexCount += totalNumVertices;
                return;
            }

            // A new primitive starts at startVertex and spans this ellipse's vertices as a point
            // list.
            _primitives.Add(new PrimitiveInfo
                {
                    RenderingTechniqueIndex = renderingTechIndex,
                    PrimitiveType = PrimitiveTopology.PointList,
                    StartVertex = startVertex,
                    VertexCount = totalNumVertices,
                    DrawingConstantsForShaders = visualParams,
                    Pen = pen
                });
        }
    }
}
