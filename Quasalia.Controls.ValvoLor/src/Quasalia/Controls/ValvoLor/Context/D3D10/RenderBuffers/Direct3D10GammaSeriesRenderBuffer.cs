/*
 * Builds filled triangle bands for a 2D series in the shared dynamic vertex buffer. Each vertex is
 * 12 bytes: a float2 position followed by a packed 32-bit color. Each public render method first
 * checks that the buffer is mapped and works out how many vertices it will write. If that many no
 * longer fit, it flushes and remaps through End and Begin, then writes triangles with
 * AddColoredVertex and records one colored triangle-list PrimitiveInfo covering the written range.
 * RenderGammaSeriesFilled fills between two polylines, while RenderColorTriangles fills between a
 * polyline and a copy of it offset along its normals, joining neighbouring segments where their
 * offset lines cross.
 */
using System.Collections.Generic;
using System.Windows;
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D10;
using Quasalia.Controls.SciChart.Utility;
using Quasalia.Controls.ValvoLor.Engine2D.Context;
using Quasalia.Controls.ValvoLor.Engine2D.Data;
using Quasalia.Controls.ValvoLor.Engine2D.Drawables;
using SharpDX.DXGI;

namespace Quasalia.Controls.ValvoLor.Context.D3D10.RenderBuffers
{
    /// <summary>
    ///     Defines a render buffer in a <see cref="DxRenderContext" /> for the high performance Direct3D10 Rendering mode
    /// </summary>
    internal class Direct3D10GammaSeriesRenderBuffer : Direct3D10RenderContextBuffer
    {
        private readonly int _frameIndex;

        /// <summary>
        ///     Initializes a new instance of the Direct3D10GammaSeriesRenderBuffer class with the specified memory allocation
        /// </summary>
        /// <param name="iMemoryREquired"></param>
        /// <param name="device"></param>
        /// <param name="effect"></param>
        public Direct3D10GammaSeriesRenderBuffer(int iMemoryREquired, Device device, Effect effect) : base(iMemoryREquired, device, effect)
        {}

        /// <summary>
        ///     Initialize the object with it's render effect and rendering technique
        /// </summary>
        public override void Initialize()
        {
                EffectTechnique effectWpfLlnTechniqueZ = _effect.GetTechniqueByIndex(0);
                EffectPass pass = effectWpfLlnTechniqueZ.GetPassByIndex(0);
                // POSITION takes bytes 0-7 as two floats and COLOR starts at byte 8, matching the
                // order in which AddColoredVertex writes x, y and then the color.
                ShaderBytecode effectWpfLlnSignature = pass.Description.Signature;
                // Layout from VertexShader input signature
                _inputLayout = new InputLayout(_device, effectWpfLlnSignature,
                                                new[]
                                                    {
                                                        new InputElement("POSITION", 0, Format.R32G32_Float, 0, 0),
                                                        new InputElement("COLOR", 0, Format.B8G8R8A8_UNorm, 8, 0),
                                                    });
        }

        /// <summary>
        ///     On derived classes, provides the size of a single vertex, in bytes
        /// </summary>
        /// <returns></returns>
        public override int GetVertexByteSize()
        {
            // 8 bytes of position plus 4 bytes of color give a 12-byte stride; the base
            // constructor divides the buffer's byte size by this to get its vertex capacity, and
            // End binds the buffer with it.
            return (Vector2.SizeInBytes + 4);
        }

        /// <summary>
        /// Fills the area between points and gammaPoints with two triangles per segment, using
        /// colors[i] for segment i. gammaPoints must be at least as long as points and colors at
        /// least one shorter, since both are read by segment index. With a single point nothing is
        /// written and a zero-vertex primitive is recorded.
        /// </summary>
        public void RenderGammaSeriesFilled(List<Point> points, List<Point> gammaPoints, List<uint> colors)
        {
            // The stream exists only between Begin and End, so calling this outside that window
            // throws.
            if (_vertexBufferStream == null) throw new System.InvalidOperationException();

            // The constants carry the viewport size in pixels and a white color; they are stored
            // with the primitive so Render2DPrimitives can skip re-uploading when consecutive
            // primitives carry equal values.
            DrawingConstantsForShaders drawingConstants = new DrawingConstantsForShaders { ViewportHeight = (float)ViewportSize.Height, ViewportWidth = (float)ViewportSize.Width, HalfOfThickness = (float)(System.Math.PI) };
            drawingConstants.Color = new Vector4(1, 1, 1, 1);

            List<Point> inputPoints = points;
            List<uint> inputColors = colors;

            int startVertex = _currentVertexIndex;
            // Two triangles of three vertices per segment: 5 points make 4 segments and 24
            // vertices.
            int vertexCount = (inputPoints.Count - 1)*6;
            // A full buffer is flushed and remapped, and startVertex is then taken again so
            // the recorded primitive points at the new offset.
            if (VertexCountRemainingInBuffer < vertexCount)
            {
                // End also draws everything queued so far, so primitives recorded earlier in the
                // batch are still rendered before the buffer is discarded.
                End();
                Begin();
                startVertex = _currentVertexIndex;
            }

            var line = new PointUtil.Line();
            var gammaLine = new PointUtil.Line();
                for (int i = 0; i < inputPoints.Count - 1; i++)
                {
                    // Triangle one is p[i], p[i+1], g[i+1] and triangle two is g[i], g[i+1], p[i];
                    // together they cover the quad between the two segments.
                    line = new PointUtil.Line(inputPoints[i], inputPoints[i+1]);
                    gammaLine = new PointUtil.Line(gammaPoints[i], gammaPoints[i + 1]);

                    AddColoredVertex(line.X1, line.Y1, inputColors[i]);
                    AddColoredVertex(line.X2, line.Y2, inputColors[i]);
                    AddColoredVertex(gammaLine.X2, gammaLine.Y2, inputColors[i]);

                    AddColoredVertex(gammaLine.X1, gammaLine.Y1, inputColors[i]);
                    AddColoredVertex(gammaLine.X2, gammaLine.Y2, inputColors[i]);
                    AddColoredVertex(line.X1, line.Y1, inputColors[i]);
                }

            // One primitive spans the whole series, so it is recorded only after all its vertices
            // are written, using the startVertex taken after any flush.
            _primitives.Add(new PrimitiveInfo
                                {
                                    // defines which render technique from Effect to use
                                    RenderingTechniqueIndex = RenderingTechniqueIndex2D.Render_ColorTriangles,
                                    // defines how to interpret the triangles i.e. LineList, TriangleStrip, TriangleList
                                    PrimitiveType = PrimitiveTopology.TriangleList,
                                    // the start vertex in the VB
                                    StartVertex = startVertex,
                                    // how many vertices
                                    VertexCount = vertexCount,
                                    // the state of constantBuffer in Effect
                                    DrawingConstantsForShaders = drawingConstants,
                                    // the bitmap attached if textured renderable series
                                    ShaderResourceView = null,
                                });
        }

        /// <summary>
        /// Fills a band between the polyline and a copy shifted along each segment's left normal by
        /// heights; heights and colors must both be at least as long as points. For three or more
        /// points it writes one lead-in triangle, six vertices per inner joint and one closing
        /// triangle, while exactly two points take the separate branch after the loop.
        /// </summary>
        public void RenderColorTriangles(List<Point> points, List<double> heights, List<uint> colors)
        {
            if (_vertexBufferStream == null) throw new System.InvalidOperationException();

            DrawingConstantsForShaders drawingConstants = new DrawingConstantsForShaders { ViewportHeight = (float)ViewportSize.Height, ViewportWidth = (float)ViewportSize.Width, HalfOfThickness = (float)(System.Math.PI) };
            drawingConstants.Color = new Vector4(1, 1, 1, 1);

            List<Point> inputPoints = points;
            List<uint> inputColors = colors;

            int startVertex = _currentVertexIndex;
            // The count matches what the loop writes: 3 at i == 0, 6 per pass and 3 on the last
            // pass, so 4 points give 3 + 12 + 3 = 18 = (4-2)*6 + 6. With two points the loop is
            // skipped and the two-point branch writes exactly 6.
            int vertexCount = (inputPoints.Count - 2) * 6 + 6;
            if (VertexCountRemainingInBuffer < vertexCount)
            {
                End();
                Begin();
                startVertex = _currentVertexIndex;
            }

            var line = new PointUtil.Line();
            var adjacentLine = new PointUtil.Line();
            var nextLine = new PointUtil.Line();
            var nextAdjacentLine = new PointUtil.Line();

            Point inter = new Point();
            // prevInter carries the previous pass's joint, so the next offset segment starts
            // exactly where the last one ended.
            Point prevInter = inter;
            for (int i = 0; i < inputPoints.Count - 2; i++)
            {
                line = new PointUtil.Line(inputPoints[i], inputPoints[i + 1]);
                adjacentLine = AdjacentLine(line, heights[i], heights[i + 1]);

                nextLine = new PointUtil.Line(inputPoints[i + 1], inputPoints[i + 2]);
                // Each offset line is built from its own segment alone, so neighbouring offset
                // lines overlap or leave a gap near the shared point until they are trimmed below.
                nextAdjacentLine = AdjacentLine(nextLine, heights[i + 1], heights[i + 2]);

                // When the offset lines cross, both are cut or extended to the crossing point,
                // giving a mitred joint. Parallel, collinear or zero-length lines fail the test,
                // and the joint falls back to the start of the next offset line.
                if (CalculateLineIntersectionPoint(adjacentLine, nextAdjacentLine, out inter))
                {
                    adjacentLine.X2 = inter.X;
                    adjacentLine.Y2 = inter.Y;
                    nextAdjacentLine.X1 = inter.X;
                    nextAdjacentLine.Y1 = inter.Y;
                }
                else
                {
                    inter.X = nextAdjacentLine.X1;
                    inter.Y = nextAdjacentLine.Y1;
                }

                // After the first pass the offset start is replaced by the previous joint, so
                // consecutive quads share an edge.
                if (i != 0)
                {
                    adjacentLine.X1 = prevInter.X;
                    adjacentLine.Y1 = prevInter.Y;
                }
                // Only the first segment needs the triangle from its offset start to both of its
                // points; later segments get that triangle from the second half of the previous
                // pass.
                if(i == 0)
                {
                    AddColoredVertex(adjacentLine.X1, adjacentLine.Y1, inputColors[i]);
                    AddColoredVertex(line.X1, line.Y1, inputColors[i]);
                    AddColoredVertex(line.X2, line.Y2, inputColors[i]);
                }

                // First triangle on segment i in color i, reaching the joint; the next three
                // vertices form the triangle on segment i+1 in color i+1, ending at the same
                // joint.
                AddColoredVertex(adjacentLine.X1, adjacentLine.Y1, inputColors[i]);
                AddColoredVertex(adjacentLine.X2, adjacentLine.Y2, inputColors[i]);
                AddColoredVertex(line.X2, line.Y2, inputColors[i]);

                AddColoredVertex(nextLine.X1, nextLine.Y1, inputColors[i+1]);
                AddColoredVertex(nextLine.X2, nextLine.Y2, inputColors[i+1]);
                AddColoredVertex(nextAdjacentLine.X1, nextAdjacentLine.Y1, inputColors[i+1]);

                // i + 3 == Count marks the last pass, where the final segment's remaining triangle
                // is closed up to its untrimmed offset end.
                if (i + 3 == inputPoints.Count)
                {
                    AddColoredVertex(nextAdjacentLine.X1, nextAdjacentLine.Y1, inputColors[i + 1]);
                    AddColoredVertex(nextAdjacentLine.X2, nextAdjacentLine.Y2, inputColors[i + 1]);
                    AddColoredVertex(nextLine.X2, nextLine.Y2, inputColors[i + 1]);
                }

                // Only prevInter affects the next pass; line and adjacentLine are rebuilt at its
                // start.
                line = nextLine;
                adjacentLine = nextAdjacentLine;
                prevInter = inter;
            }

            // With two points there is no joint, so the single segment's band is written directly
            // as two triangles.
            if (inputPoints.Count == 2)
            {
                line = new PointUtil.Line(inputPoints[0], inputPoints[1]);
                adjacentLine = AdjacentLine(line, heights[0], heights[1]);

                AddColoredVertex(adjacentLine.X1, adjacentLine.Y1, inputColors[0]);
                AddColoredVertex(line.X1, line.Y1, inputColors[0]);
                AddColoredVertex(line.X2, line.Y2, inputColors[0]);

                AddColoredVertex(adjacentLine.X1, adjacentLine.Y1, inputColors[0]);
                AddColoredVertex(adjacentLine.X2, adjacentLine.Y2, inputColors[0]);
                AddColoredVertex(line.X2, line.Y2, inputColors[0]);
            }

            _primitives.Add(new PrimitiveInfo
            {
                // defines which render technique from Effect to use
                RenderingTechniqueIndex = RenderingTechniqueIndex2D.Render_ColorTriangles,
                // defines how to interpret the triangles i.e. LineList, TriangleStrip, TriangleList
                PrimitiveType = PrimitiveTopology.TriangleList,
                // the start vertex in the VB
                StartVertex = startVertex,
                // how many vertices
                VertexCount = vertexCount,
                // the state of constantBuffer in Effect
                DrawingConstantsForShaders = drawingConstants,
                // the bitmap attached if textured renderable series
                ShaderResourceView = null,
            });
        }

        /// <summary>
        /// Treats both segments as infinite lines of the form A*x + B*y = C and solves them by
        /// Cramer's rule, so the point may lie outside either segment. For (0,0)-(2,2) and
        /// (0,2)-(2,0): A1=2, B1=-2, C1=0, A2=-2, B2=-2, C2=-4, det=-8, giving x=(0-8)/-8=1 and
        /// y=(-8-0)/-8=1. Returns false with a default point when either segment has zero length or
        /// det is zero, that is, when the lines are parallel or coincide.
        /// </summary>
        private bool CalculateLineIntersectionPoint(PointUtil.Line lineA, PointUtil.Line lineB, out Point point)
        {
            double x1 = lineA.X1;
            double y1 = lineA.Y1;
            double x2 = lineA.X2;
            double y2 = lineA.Y2;
            
            double x3 = lineB.X1;
            double y3 = lineB.Y1;
            double x4 = lineB.X2;
            double y4 = lineB.Y2;

            double A1 = y2 - y1;
            double B1 = x1 - x2;
            double C1 = A1 * x1 + B1 * y1;

            double A2 = y4 - y3;
            double B2 = x3 - x4;
            double C2 = A2 * x3 + B2 * y3;

            double det = A1 * B2 - A2 * B1;

            point = new Point();
            // A segment of zero length has no direction and is rejected.
            if (A1 == 0 && B1 == 0)
                return false;
            if (A2 == 0 && B2 == 0)
                return false;
            if(det == 0)
            {
                return false;
            }
            
            point.X = (B2 * C1 - B1 * C2) / det;
            point.Y = (A1 * C2 - A2 * C1) / det;
            
            return true;
        }

        /// <summary>
        /// Shifts the segment along its left normal (-dy, dx), scaled to unit length, by
        /// startHeight at its start and endHeight at its end. For (0,0)-(10,0) with heights 2 and 3
        /// the normal is (0,1), so the result is (0,2)-(10,3). The direction is rounded to float
        /// before normalising.
        /// </summary>
        private PointUtil.Line AdjacentLine(PointUtil.Line line, double startHeight, double endHeight)
        {
            var result = new PointUtil.Line();
            var vector = new Vector2((float)(line.X2 - line.X1), (float)(line.Y2 - line.Y1));
            var normal = new Vector2(-vector.Y, vector.X);
            normal.Normalize();

            result.X1 = line.X1 + normal.X * startHeight;
            result.Y1 = line.Y1 + normal.Y * startHeight;
            result.X2 = line.X2 + normal.X * endHeight;
            result.Y2 = line.Y2 + normal.Y * endHeight;

            return result;
        }
    }
}
