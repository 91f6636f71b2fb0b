/*
 * Turns filled shapes (boxes, tessellated polygons, the area between a polyline and a zero line,
 * and the strip between two polylines) into triangle-list vertices in the inherited vertex buffer,
 * recording each run of vertices as a PrimitiveInfo entry. Every method first builds a
 * DrawingConstantsForShaders value from the viewport size and, for solid brushes, a normalized
 * color, then picks a rendering technique from the brush kind. When space runs short, End and
 * Begin close the current batch and start a new one. FillRectangle and FillPolygon do this before
 * writing anything, while both FillArea overloads first record what they have written as its own
 * primitive and then carry on. Only Brush2D and TextureBrush are accepted; any other brush throws
 * ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Quasalia.Controls.SciChart.Rendering.Common;
using Quasalia.Controls.ValvoLor.Engine2D.Data;
using Quasalia.Controls.ValvoLor.Engine2D.Drawables;
using Quasalia.Controls.ValvoLor.Engine2D.Tess;
using Quasalia.Controls.ValvoLor.Rendering;
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D10;

namespace Quasalia.Controls.ValvoLor.Context.D3D10.RenderBuffers
{
    internal class Direct3D10PolygonsRenderBuffer : Direct3D10RenderContextBuffer
    {
        /// <summary>
        /// Frame index passed together with the viewport size to TextureBrush.GetTexture for every
        /// textured primitive.
        /// </summary>
        private readonly int _frameIndex;
        public Direct3D10PolygonsRenderBuffer(int iMemoryREquired, Device device, Effect effect) : base(iMemoryREquired, device, effect)
        {
        }

        /// <summary>
        /// Emits one box as two triangles spanning pt1 and pt2, whichever corners they are: Min and
        /// Max normalize the corners, so (10,40) and (30,5) give left 10, right 30, top 5, bottom
        /// 40. For a per-primitive texture brush the box bounds and gradientRotationAngle also go
        /// into the constants, the angle travelling in the HalfOfThickness slot.
        /// </summary>
        public void FillRectangle(IBrush2D brush, Point pt1, Point pt2, double gradientRotationAngle)
        {
            if (!(brush is Brush2D) && !(brush is TextureBrush))
            {
                throw new ArgumentException();
            }
            float left = (float)Math.Min(pt1.X, pt2.X), right = (float)Math.Max(pt1.X, pt2.X);
            float top = (float)Math.Min(pt1.Y, pt2.Y), bottom = (float)Math.Max(pt1.Y, pt2.Y);
            // After the exchange the triangles still cover the same box, but each triangle's
            // vertices on the left and right change sides. The box values stored below for
            // per-primitive textures see the exchanged order too: with the example box, the width
            // is right minus left, 10 - 30 = -20.
            if (gradientRotationAngle == 0)
            {
                //To calculate gradient of triangles from left to right, top to bottom, we need to aware of TextureCoordinates
                float tmp = left;
                left = right;
                right = tmp;
            }
            // The box needs six vertices; when six or fewer slots remain, the current batch is
            // closed and a new one begun before anything is written, so the box never straddles
            // two batches.
            if (VertexCountRemainingInBuffer <= 6)
            {
                End();
                Begin();
            }
            DrawingConstantsForShaders drawingConstants = new DrawingConstantsForShaders
            {
                ViewportHeight = (float)ViewportSize.Height,
                ViewportWidth = (float)ViewportSize.Width
            };

            if (brush is Brush2D)
            {
                Color color = ((Brush2D)brush).Color;
                // Byte channels are scaled to 0..1, and alpha is the smaller of the color's alpha
                // and the brush opacity: A = 204 with Opacity 0.5 gives 0.8 against 0.5, so 0.5.
                drawingConstants.Color = new Vector4(color.R / 255f, color.G / 255f, color.B / 255f, Math.Min(color.A / 255f, (float)((Brush2D)brush).Opacity));
            }
            // Only per-primitive texture mapping needs the box and angle; solid colors and
            // PerScreen textures leave these constants at their defaults.
            if (brush is TextureBrush && ((TextureBrush)brush).MappingMode == TextureMappingMode.PerPrimitive)
            {
                drawingConstants.PrimitiveLeft = left;
                drawingConstants.PrimitiveTop = top;
                drawingConstants.SpriteOrPrimitiveWidth = right - left;
                drawingConstants.SpriteOrPrimitiveHeight = bottom - top;
                drawingConstants.HalfOfThickness = (float)gradientRotationAngle;
            }
            // Read before AddVertex advances _currentVertexIndex, so the primitive starts at the
            // first of the six vertices written next.
            int vertexBufferOffset = _currentVertexIndex;

            // triangle 1 
            AddVertex(left, top);
            AddVertex(right, top);
            AddVertex(left, bottom);

            // triangle 2
            AddVertex(left, bottom);
            AddVertex(right, top);
            AddVertex(right, bottom);
            // Solid brushes use the color technique; texture brushes take 2D mode for PerScreen
            // mapping and 3D mode for any other mapping, and supply their texture for the current
            // viewport.
            _primitives.Add(new PrimitiveInfo
            {
                RenderingTechniqueIndex = brush is Brush2D ? RenderingTechniqueIndex2D.FillPolygon2DWithColor : ((TextureBrush)brush).MappingMode == TextureMappingMode.PerScreen ? RenderingTechniqueIndex2D.FillPolygon2DIn2DMode : RenderingTechniqueIndex2D.FillPolygon2DIn3DMode,
                PrimitiveType = PrimitiveTopology.TriangleList,
                StartVertex = vertexBufferOffset,
                VertexCount = 6,
                DrawingConstantsForShaders = drawingConstants,
                ShaderResourceView = brush is TextureBrush ? ((TextureBrush)brush).GetTexture(ViewportSize, _frameIndex) : null
            });
        }

        /// <summary>
        /// Fills any outline, concave or self-intersecting included, by passing it to the
        /// tessellator as one contour and appending the triangles it returns. The points are
        /// materialized once with ToList, so a lazy sequence is enumerated only one time. Textured
        /// fills always use the 2D-mode technique here, whatever their mapping mode.
        /// </summary>
        public void FillPolygon(IBrush2D brush, IEnumerable<Point> points)
        {
            if (!(brush is Brush2D) && !(brush is TextureBrush))
            {
                throw new ArgumentException();
            }
            if (_vertexBufferStream == null)
            {
                throw new InvalidOperationException();
            }
            DrawingConstantsForShaders drawingConstants = new DrawingConstantsForShaders
            {
                ViewportHeight = (float)ViewportSize.Height,
                ViewportWidth = (float)ViewportSize.Width,
                HalfOfThickness = (float)Math.PI
            };
            if (brush is Brush2D)
            {
                Color color = ((Brush2D)brush).Color;
                drawingConstants.Color = new Vector4(color.R / 255f, color.G / 255f, color.B / 255f, Math.Min(color.A / 255f, (float)((Brush2D)brush).Opacity));
            }
            List<Point> pointList = points.ToList();
            // Input with fewer than three points draws nothing and returns early.
            if (pointList.Count < 3)
            {
                return;
            } 
            Tess tess = new Tess();
            ContourVertex[] vertices = new ContourVertex[pointList.Count];
            for (int i = 0; i < pointList.Count; i++)
            {
                // Z is zero because the fill is flat and the tessellator works on 3D positions.
                vertices[i] = new ContourVertex { Position = new Vec3() };
                vertices[i].Position.X = (float)pointList[i].X;
                vertices[i].Position.Y = (float)pointList[i].Y;
                vertices[i].Position.Z = 0;

            }
            tess.AddContour(vertices);
            // NonZero winding fills every region whose winding number is not zero, and Polygons
            // with at most 3 vertices per element makes each output element a triangle, so
            // Elements holds three vertex indices per triangle.
            tess.Tessellate(WindingRule.NonZero, ElementType.Polygons, 3);
            // A convex pentagon, for example, yields 3 triangles and so 9 vertices.
            int vertexCount = tess.ElementCount * 3;
            // The whole polygon goes into one batch: if it does not fit in the space left, the
            // current batch is closed and a new one begun first.
            if (VertexCountRemainingInBuffer < vertexCount)
            {
                End();
                Begin();
            }
            int vertexBufferOffset = _currentVertexIndex;
            for (int i = 0; i < vertexCount; i++)
            {
                // Positions are looked up through the element indices in the tessellator's output
                // vertices, not in the input list, and are written in triangle order.
                int index = tess.Elements[i];
                AddVertex(tess.Vertices[index].Position.X, tess.Vertices[index].Position.Y);
            }
            _primitives.Add(new PrimitiveInfo
            {
                RenderingTechniqueIndex = brush is Brush2D ? RenderingTechniqueIndex2D.FillPolygon2DWithColor : RenderingTechniqueIndex2D.FillPolygon2DIn2DMode,
                PrimitiveType = PrimitiveTopology.TriangleList,
                StartVertex = vertexBufferOffset,
                VertexCount = vertexCount,
                DrawingConstantsForShaders = drawingConstants,
                ShaderResourceView = brush is TextureBrush ? ((TextureBrush)brush).GetTexture(ViewportSize, _frameIndex) : null
            });

        }

        /// <summary>
        /// Fills the band between a polyline and the horizontal line y = zeroLine, two triangles
        /// per segment, streaming the points one at a time. X must never decrease from one point to
        /// the next: equal values are accepted, and a decrease throws ArgumentException.
        /// </summary>
        public void FillArea(IBrush2D brush, IEnumerable<Point> points, double zeroLine, double gradientRotationAngle, bool isVerticalChart)
        {
            if (!(brush is Brush2D) && !(brush is TextureBrush))
            {
                throw new ArgumentException();
            }
            if (_vertexBufferStream == null)
            {
                throw new InvalidOperationException();
            }
            DrawingConstantsForShaders drawingConstants = new DrawingConstantsForShaders
            {
                ViewportHeight = (float)ViewportSize.Height,
                ViewportWidth = (float)ViewportSize.Width
            };
            if (brush is Brush2D)
            {
                Color color = ((Brush2D)brush).Color;
                drawingConstants.Color = new Vector4(color.R / 255f, color.G / 255f, color.B / 255f, Math.Min(color.A / 255f, (float)((Brush2D)brush).Opacity));
            }
            IEnumerator<Point> enumerator = points.GetEnumerator();
            // lastPoint survives batch flushes, so a segment whose start was drawn in one batch is
            // finished in the next; the first point only seeds it.
            Point? lastPoint = null;
            // Holds a point already taken from the enumerator but not drawn because the buffer was
            // full; the inner loop uses it before advancing the enumerator again.
            Point? pendingPoint = null;
            while (true)
            {
                bool flush = false;
                // Each pass of the outer loop is one batch, and its primitive starts wherever the
                // vertex index stands after the previous End and Begin.
                int vertexBufferOffset = _currentVertexIndex;
                int vertexCount = 0;
                while (pendingPoint != null || enumerator.MoveNext())
                {
                    Point item = pendingPoint ?? enumerator.Current;
                    pendingPoint = null;
                    if (lastPoint != null)
                    {
                        // Tested before any vertex of the segment is written, so a flush never
                        // splits a segment's six vertices.
                        if (VertexCountRemainingInBuffer <= 6)
                        {
                            pendingPoint = item;
                            flush = true;
                            break;
                        }
                        if (item.X < lastPoint.Value.X)
                        {
                            throw new ArgumentException("points in enumeration must be sorted by X");
                        }
                        // Both ends below zeroLine: the box between segment and line splits into
                        // (last, item, item on the line) and (last, item on the line, last on the
                        // line).
                        if (item.Y < zeroLine && lastPoint.Value.Y < zeroLine)
                        {
                            AddVertex(lastPoint.Value);
                            AddVertex(item);
                            AddVertex((float)item.X, (float)zeroLine);

                            AddVertex((float)lastPoint.Value.X, (float)lastPoint.Value.Y);
                            AddVertex((float)item.X, (float)zeroLine);
                            AddVertex((float)lastPoint.Value.X, (float)zeroLine);
                            vertexCount += 6;
                        }
                        else if (item.Y >= zeroLine && lastPoint.Value.Y < zeroLine)
                        {
                            // Segment rises across the line; v is the X where it meets zeroLine,
                            // found by linear interpolation. For last (0,-2), item (4,2) and
                            // zeroLine 0, v = 0 + 4 * 2 / 4 = 2, giving one triangle left of x = 2
                            // below the line and one right of it above the line. The denominator
                            // cannot be zero because item.Y >= zeroLine > last.Y.
                            double v = lastPoint.Value.X + (item.X - lastPoint.Value.X) * (zeroLine - lastPoint.Value.Y) / (item.Y - lastPoint.Value.Y);
                            AddVertex(lastPoint.Value);
                            AddVertex(v, zeroLine);
                            AddVertex(lastPoint.Value.X, zeroLine);
                            AddVertex(v, zeroLine);
                            AddVertex(item.X, zeroLine);
                            AddVertex(item.X, item.Y);
                            vertexCount += 6;
                        }
                        else if (item.Y >= zeroLine && lastPoint.Value.Y >= zeroLine)
                        {
                            // Both ends at or above zeroLine: the same box split as the below
                            // case, with the corners on the line listed first.
                            AddVertex(lastPoint.Value.X, zeroLine);
                            AddVertex(item);
                            AddVertex(lastPoint.Value);
                            AddVertex(lastPoint.Value.X, zeroLine);
                            AddVertex(item.X, zeroLine);
                            AddVertex(item);
                            vertexCount += 6;
                        }
                        else
                        {
                            // Segment falls from at or above the line to below it; the differences
                            // are taken the other way round, so both stay positive. For last
                            // (0,3), item (6,-3) and zeroLine 0, v = 0 + 6 * 3 / 6 = 3.
                            double v = lastPoint.Value.X + (item.X - lastPoint.Value.X) * (lastPoint.Value.Y - zeroLine) / (lastPoint.Value.Y - item.Y);
                            AddVertex(lastPoint.Value.X, zeroLine);
                            AddVertex(v, zeroLine);
                            AddVertex(lastPoint.Value);
                            AddVertex(v, zeroLine);
                            AddVertex(item);
                            AddVertex(item.X, zeroLine);
                            vertexCount += 6;
                        }
                    }
                    lastPoint = item;
                }
                // A batch that wrote nothing adds no primitive.
                if (vertexCount != 0)
                {
                    _primitives.Add(new PrimitiveInfo
                    {
                        RenderingTechniqueIndex = brush is Brush2D ? RenderingTechniqueIndex2D.FillPolygon2DWithColor : RenderingTechniqueIndex2D.FillPolygon2DIn2DMode,
                        PrimitiveType = PrimitiveTopology.TriangleList,
                        StartVertex = vertexBufferOffset,
                        VertexCount = vertexCount,
                        DrawingConstantsForShaders = drawingConstants,
                        ShaderResourceView = brush is TextureBrush ? ((TextureBrush)brush).GetTexture(ViewportSize, _frameIndex) : null
                    });
                }
                // Without a flush the enumerator is exhausted and the method is done; otherwise a
                // new batch begins and the loop resumes with pendingPoint.
                if (!flush)
                {
                    break;
                }
                End();
                Begin();
            }
        }

        /// <summary>
        /// Fills the strip between two polylines given as pairs, one pair per position; consecutive
        /// pairs form a box split into (last.Item1, last.Item2, item.Item1) and (item.Item1,
        /// item.Item2, last.Item2). Batching and pendingPoint work as in the other overload, but
        /// here the pairs are not checked for order.
        /// </summary>
        public void FillArea(IBrush2D brush, IEnumerable<Tuple<Point, Point>> points, double gradientRotationAngle = 0, bool isVerticalChart = false)
        {
            if (!(brush is Brush2D) && !(brush is TextureBrush))
            {
                throw new ArgumentException();
            }
            if (_vertexBufferStream == null)
            {
                throw new InvalidOperationException();
            }
            DrawingConstantsForShaders drawingConstants = new DrawingConstantsForShaders
            {
                ViewportHeight = (float)ViewportSize.Height,
                ViewportWidth = (float)ViewportSize.Width
            };

            if (brush is Brush2D)
            {
                Color color = ((Brush2D)brush).Color;
                drawingConstants.Color = new Vector4(color.R / 255f, color.G / 255f, color.B / 255f, Math.Min(color.A / 255f, (float)((Brush2D)brush).Opacity));
            }
            IEnumerator<Tuple<Point, Point>> enumerator = points.GetEnumerator();
            // lastPoint starts as null, so the first pair only seeds lastPoint and produces no
            // vertices.
            Tuple<Point, Point> lastPoint = null;
            Tuple<Point, Point> pendingPoint = null;
            while (true)
            {
                bool flush = false;
                int vertexBufferOffset = _currentVertexIndex;
                int vertexCount = 0;
                while (pendingPoint != null || enumerator.MoveNext())
                {
                    Tuple<Point, Point> item = pendingPoint ?? enumerator.Current;
                    pendingPoint = null;
                    if (lastPoint != null)
                    {
                        // Tested before the six vertices go in, so a box is never split; the
                        // deferred pair opens the next batch while lastPoint links it to the
                        // previous one.
                        if (VertexCountRemainingInBuffer <= 6)
                        {
                            pendingPoint = item;
                            flush = true;
                            break;
                        }
                        AddVertex(lastPoint.Item1.X, lastPoint.Item1.Y);
                        AddVertex(lastPoint.Item2.X, lastPoint.Item2.Y);
                        AddVertex(item.Item1.X, item.Item1.Y);
                        AddVertex(item.Item1.X, item.Item1.Y);
                        AddVertex(item.Item2.X, item.Item2.Y);
                        AddVertex(lastPoint.Item2.X, lastPoint.Item2.Y);
                        vertexCount += 6;
                    }
                    lastPoint = item;
                }

                if (vertexCount != 0)
                {
                    _primitives.Add(new PrimitiveInfo
                    {
                        RenderingTechniqueIndex = brush is Brush2D ? RenderingTechniqueIndex2D.FillPolygon2DWithColor : RenderingTechniqueIndex2D.FillPolygon2DIn2DMode,
                        PrimitiveType = PrimitiveTopology.TriangleList,
                        StartVertex = vertexBufferOffset,
                        VertexCount = vertexCount,
                        DrawingConstantsForShaders = drawingConstants,
                        ShaderResourceView = brush is TextureBrush ? ((TextureBrush)brush).GetTexture(ViewportSize, _frameIndex) : null
                    });
                }
                if (!flush)
                {
                    break;
                }
                End();
                Begin();
            }
        }
    }
}
