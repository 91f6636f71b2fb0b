/*
 * Turns fills from a ClientDesigner, which supplies a colour, or an EditorFactory, which supplies
 * a texture view and a TextureMappingMode, into triangle-list vertices. There are four overloads:
 * a rectangle, a tessellated polygon, the band between a point series and a baseline, and the
 * strip between successive line segments. Each builds a ToolbarDesigner with the viewport size
 * and, for a ClientDesigner, its colour. It reads ei before adding vertices and then adds a
 * RegistryOptions entry to ek carrying that start, the vertex count and the constants. Before
 * vertices go in, each overload compares BuildMenuItem with the count about to be added and calls
 * ResolveImage then ResolveGroup when needed; the series and line overloads then carry on in a new
 * entry. Any other brush type raises ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Quasalia.Controls.SciChart.Rendering.Common;
using Quasalia.Controls.ValvoLor.Engine2D.Tess;
using SharpDX;
using SharpDX.Direct3D10;
using Buffer = SharpDX.Direct3D10.Buffer;
using Device = SharpDX.Direct3D10.Device;
using Point = System.Windows.Point;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal class ServerSettings : ActivatorManager
    {
        private readonly int textureSlot;

        public ServerSettings(int vertexCount, Device device, Effect effect)
            : base(vertexCount, device, effect)
        {
        }

        public void BuildMenuItem(IBrush2D brush, Point firstCorner, Point secondCorner, double mappingValue)
        {
            var clientDesigner = brush as ClientDesigner;
            var editorFactory = brush as EditorFactory;

            if (clientDesigner != null || editorFactory != null)
            {
                // Min and max make the result independent of corner order. Corners (30, 40) and
                // (10, 20) give left 10, right 30, top 20 and bottom 40, whichever is passed
                // first.
                var left = (float)Math.Min(firstCorner.X, secondCorner.X);
                var right = (float)Math.Max(firstCorner.X, secondCorner.X);
                var top = (float)Math.Min(firstCorner.Y, secondCorner.Y);
                var bottom = (float)Math.Max(firstCorner.Y, secondCorner.Y);

                // ResolveImage and ResolveGroup run first when BuildMenuItem is six or less, six
                // being the number of vertices this rectangle adds.
                if (BuildMenuItem <= 6)
                {
                    ResolveImage();
                    ResolveGroup();
                }

                // Only the viewport size is set here; every other constant stays zero unless a
                // branch below fills it.
                var toolbar = new ToolbarDesigner
                {
                    ViewportHeight = (float)BuildMenuItem.Height,
                    ViewportWidth = (float)BuildMenuItem.Width
                };

                if (clientDesigner != null)
                {
                    var c = clientDesigner.Color;
                    // Colour bytes become floats from 0 to 1, and alpha is capped by
                    // clientDesigner.CopyBuilder. For example, A = 255 with CopyBuilder = 0.5
                    // gives alpha min(1.0, 0.5) = 0.5.
                    toolbar.Color = new Vector4((float)c.R / 255.0f, (float)c.G / 255.0f, (float)c.B / 255.0f, Math.Min((float)c.A / 255.0f, (float)clientDesigner.CopyBuilder));
                }

                // Per-primitive mapping passes the rectangle's origin and size so the texture
                // stretches over this rectangle alone; mappingValue rides along in HalfOfThickness.
                if (editorFactory != null && editorFactory.MappingMode == TextureMappingMode.PerPrimitive)
                {
                    toolbar.PrimitiveLeft = left;
                    toolbar.PrimitiveTop = top;
                    toolbar.SpriteOrPrimitiveWidth = right - left;
                    toolbar.SpriteOrPrimitiveHeight = bottom - top;
                    toolbar.HalfOfThickness = (float)mappingValue;
                }

                // ei is read before the six vertices go in and is stored as firstFont in the entry
                // below.
                int index = ei;

                // The triangles (left, top), (right, top), (left, bottom) and (left, bottom),
                // (right, top), (right, bottom) share the diagonal from (right, top) to (left,
                // bottom) and together cover the rectangle. Reordering the vertices changes the
                // winding each triangle has.
                BuildMenuItem(left, top);
                BuildMenuItem(right, top);
                BuildMenuItem(left, bottom);

                BuildMenuItem(left, bottom);
                BuildMenuItem(right, top);
                BuildMenuItem(right, bottom);

                // ez is chosen three ways: ProcessLoader.ed for a ClientDesigner,
                // ProcessLoader.logCount for an EditorFactory with PerScreen mapping, and
                // ProcessLoader.er for any other mapping mode.
                ek.Add(new RegistryOptions
                {
                    ez = clientDesigner != null ? ProcessLoader.ed : editorFactory.MappingMode == TextureMappingMode.PerScreen ? ProcessLoader.logCount : ProcessLoader.er,
                    fa = SharpDX.Direct3D.PrimitiveTopology.TriangleList,
                    firstFont = index,
                    currentValues = 6,
                    fb = toolbar,
                    ShaderResourceView = editorFactory != null ? editorFactory.CopyBuilder(BuildMenuItem, this.textureSlot) : null
                });
            }
            else
            {
                // Reached when the brush is neither a ClientDesigner nor an EditorFactory.
                throw new ArgumentException();
            }
        }

        public void BuildMenuItem(IBrush2D brush, IEnumerable<Point> points)
        {
            var editorFactory = brush as EditorFactory;
            var clientDesigner = brush as ClientDesigner;

            if (clientDesigner != null || editorFactory != null)
            {
                // Unlike the rectangle overload, this one throws while eh is null.
                if (eh == null)
                {
                    throw new InvalidOperationException();
                }

                var toolbar = new ToolbarDesigner
                {
                    ViewportHeight = (float)BuildMenuItem.Height,
                    ViewportWidth = (float)BuildMenuItem.Width
                };

                if (clientDesigner != null)
                {
                    var c = clientDesigner.Color;
                    toolbar.Color = new Vector4((float)c.R / 255.0f, (float)c.G / 255.0f, (float)c.B / 255.0f, Math.Min((float)c.A / 255.0f, (float)clientDesigner.CopyBuilder));
                }

                // ToList enumerates the input once so that it can be counted and then indexed.
                var pts = points.ToList();
                // Input with fewer than three points encloses no area and is skipped.
                if (pts.Count < 3)
                {
                    return;
                }

                var convertedVertices = new ContourVertex[pts.Count];
                for (int i = 0; i < pts.Count; ++i)
                {
                    // Each point becomes a contour vertex on the plane Z = 0, with its doubles
                    // narrowed to float.
                    convertedVertices[i] = new ContourVertex();
                    convertedVertices[i].Position = new Vec3();
                    convertedVertices[i].Position.X = (float)pts[i].X;
                    convertedVertices[i].Position.Y = (float)pts[i].Y;
                    convertedVertices[i].Position.Z = 0.0f;
                }

                var tess = new Tess();
                tess.AddContour(convertedVertices);
                // Non-zero winding keeps the area whichever way the points run; three vertices
                // per element means each element is one triangle.
                tess.Tessellate(WindingRule.NonZero, ElementType.Polygons, 3);

                // Each triangle takes three entries of tess.Elements. A convex pentagon split into
                // three triangles, for example, gives count 9.
                var count = tess.ElementCount * 3;
                // The whole polygon goes into one entry, so the check is made once against the
                // full count before any vertex is added.
                if (BuildMenuItem < count)
                {
                    ResolveImage();
                    ResolveGroup();
                }

                int index = ei;

                for (int i = 0; i < count; ++i)
                {
                    // Elements holds indices into tess.Vertices. A vertex shared by several
                    // triangles is therefore emitted once per triangle, as a triangle list needs.
                    var vertId = tess.Elements[i];
                    BuildMenuItem(tess.Vertices[vertId].Position.X, tess.Vertices[vertId].Position.Y);
                }

                // Here an EditorFactory always gets ProcessLoader.logCount, whatever its
                // MappingMode, unlike the rectangle overload.
                ek.Add(new RegistryOptions
                {
                    ez = clientDesigner != null ? ProcessLoader.ed : ProcessLoader.logCount,
                    fa = SharpDX.Direct3D.PrimitiveTopology.TriangleList,
                    firstFont = index,
                    currentValues = count,
                    fb = toolbar,
                    ShaderResourceView = editorFactory != null ? editorFactory.CopyBuilder(BuildMenuItem, this.textureSlot) : null
                });
            }
            else
            {
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// Fills the area between a polyline and the horizontal line at baseline, one segment at a
        /// time, adding six vertices per segment. A new entry starts whenever BuildMenuItem is six
        /// or less.
        /// </summary>
        public void BuildMenuItem(IBrush2D brush, IEnumerable<Point> points, double baseline, double unusedValue, bool unusedFlag)
        {
            var editorFactory = brush as EditorFactory;
            var clientDesigner = brush as ClientDesigner;

            if (clientDesigner != null || editorFactory != null)
            {
                if (eh == null)
                {
                    throw new InvalidOperationException();
                }

                var toolbar = new ToolbarDesigner
                {
                    ViewportHeight = (float)BuildMenuItem.Height,
                    ViewportWidth = (float)BuildMenuItem.Width
                };

                if (clientDesigner != null)
                {
                    var c = clientDesigner.Color;
                    toolbar.Color = new Vector4((float)c.R / 255.0f, (float)c.G / 255.0f, (float)c.B / 255.0f, Math.Min((float)c.A / 255.0f, (float)clientDesigner.CopyBuilder));
                }

                // The enumerator, point and resumeCurrent live across batches. point holds the
                // previous input point, and resumeCurrent makes the next pass reuse e.Current
                // instead of advancing. A segment interrupted by the check is therefore drawn
                // whole in the next batch.
                var e = points.GetEnumerator();
                Point? point = null;
                var resumeCurrent = false;

                while (true)
                {
                    var repeatPoints = false;

                    // Each batch starts a fresh count at the current ei, so its entry covers only
                    // the vertices added since.
                    var index = ei;
                    var count = 0;

                    while (resumeCurrent || e.MoveNext())
                    {
                        resumeCurrent = false;
                        var current = e.Current;
                        // The first point only seeds point and vertices start with the second, so
                        // an empty or one-point series records nothing.
                        if (point.HasValue)
                        {
                            // The check runs before anything is added for this segment. When it
                            // fails, the batch so far is recorded, ResolveImage and ResolveGroup
                            // run, and the same segment is retried.
                            if (BuildMenuItem <= 6)
                            {
                                repeatPoints = true;
                                resumeCurrent = true;
                                break;
                            }

                            // X must not decrease from one point to the next; equal X values are
                            // accepted.
                            if (current.X < point.Value.X)
                            {
                                throw new ArgumentException(SymbolList.CopyBuilder(2577));
                            }

                            // There are four cases, set by whether each end's Y is below baseline.
                            // When both are below, the quadrilateral between the segment and
                            // baseline is emitted as two triangles: previous, current, (current.X,
                            // baseline), then previous, (current.X, baseline), (previous.X,
                            // baseline).
                            if (current.Y < baseline && point.Value.Y < baseline)
                            {
                                BuildMenuItem(point.Value);
                                BuildMenuItem(current);
                                BuildMenuItem((float)current.X, (float)baseline);
                                BuildMenuItem((float)point.Value.X, (float)point.Value.Y);
                                BuildMenuItem((float)current.X, (float)baseline);
                                BuildMenuItem((float)point.Value.X, (float)baseline);
                                count += 6;
                            }
                            else if (current.Y >= baseline && point.Value.Y < baseline)
                            {
                                // The segment crosses baseline, so the crossing X comes from
                                // linear interpolation. From (0, 0) to (10, 20) with baseline 10,
                                // num = 0 + 10 × 10 / 20 = 5. One triangle lies left of the
                                // crossing and one right. The divisor is never zero because the
                                // two Y values lie on opposite sides of baseline.
                                var num = point.Value.X + (current.X - point.Value.X) * (baseline - point.Value.Y) / (current.Y - point.Value.Y);
                                BuildMenuItem(point.Value);
                                ShowOptions(num, baseline);
                                ShowOptions(point.Value.X, baseline);
                                ShowOptions(num, baseline);
                                ShowOptions(current.X, baseline);
                                ShowOptions(current.X, current.Y);
                                count += 6;
                            }
                            else if (current.Y >= baseline && point.Value.Y >= baseline)
                            {
                                // Both ends are at or above baseline, which gives the same
                                // quadrilateral as the first case in a different vertex order.
                                ShowOptions(point.Value.X, baseline);
                                BuildMenuItem(current);
                                BuildMenuItem(point.Value);
                                ShowOptions(point.Value.X, baseline);
                                ShowOptions(current.X, baseline);
                                BuildMenuItem(current);
                                count += 6;
                            }
                            else
                            {
                                // This mirrors the other crossing case with the ends swapped. From
                                // (0, 20) to (10, 0) with baseline 10, num = 0 + 10 × 10 / 20 = 5.
                                var num = point.Value.X + (current.X - point.Value.X) * (point.Value.Y - baseline) / (point.Value.Y - current.Y);
                                ShowOptions(point.Value.X, baseline);
                                ShowOptions(num, baseline);
                                BuildMenuItem(point.Value);
                                ShowOptions(num, baseline);
                                BuildMenuItem(current);
                                ShowOptions(current.X, baseline);
                                count += 6;
                            }
                        }
                        // A failed check breaks out before this line, so after a split point still
                        // holds the start of the segment being retried.
                        point = current;
                    }

                    // A batch that added no vertices records no entry.
                    if (count != 0)
                    {
                        ek.Add(new RegistryOptions
                        {
                            ez = clientDesigner != null ? ProcessLoader.ed : ProcessLoader.logCount,
                            fa = SharpDX.Direct3D.PrimitiveTopology.TriangleList,
                            firstFont = index,
                            currentValues = count,
                            fb = toolbar,
                            ShaderResourceView = editorFactory != null ? editorFactory.CopyBuilder(BuildMenuItem, this.textureSlot) : null
                        });
                    }

                    if (!repeatPoints)
                    {
                        return;
                    }
                    ResolveImage();
                    ResolveGroup();
                }
            }
            // Reached only for a brush of neither type, since every other path leaves the loop by
            // return or exception.
            throw new ArgumentException();
        }

        /// <summary>
        /// Fills the strip between each pair of successive line segments, each pair becoming a
        /// quadrilateral of two triangles. Batches split and resume as in the series overload.
        /// </summary>
        public void BuildMenuItem(IBrush2D brush, IEnumerable<Tuple<Point, Point>> lines, double unusedValue = 0, bool unusedFlag = false)
        {
            var clientDesigner = brush as ClientDesigner;
            var editorFactory = brush as EditorFactory;

            if (clientDesigner != null || editorFactory != null)
            {
                if (eh == null)
                {
                    throw new InvalidOperationException();
                }

                var toolbar = new ToolbarDesigner
                {
                    ViewportHeight = (float)BuildMenuItem.Height,
                    ViewportWidth = (float)BuildMenuItem.Width
                };

                if (clientDesigner != null)
                {
                    var c = clientDesigner.Color;
                    toolbar.Color = new Vector4((float)c.R / 255.0f, (float)c.G / 255.0f, (float)c.B / 255.0f, Math.Min((float)c.A / 255.0f, (float)clientDesigner.CopyBuilder));
                }

                var e = lines.GetEnumerator();
                var tuple = e.Current;
                var resumeCurrent = false;

                while (true)
                {
                    var repeatPoints = false;

                    var index = ei;
                    var count = 0;

                    while (resumeCurrent || e.MoveNext())
                    {
                        resumeCurrent = false;
                        var current = e.Current;
                        // Vertices are added only once tuple holds an earlier segment, which is
                        // then paired with current.
                        if (tuple != null)
                        {
                            if (BuildMenuItem <= 6)
                            {
                                repeatPoints = true;
                                resumeCurrent = true;
                                break;
                            }

                            // The triangles prev.Item1, prev.Item2, cur.Item1 and cur.Item1,
                            // cur.Item2, prev.Item2 share the edge from cur.Item1 to prev.Item2.
                            // For segments (0,0)-(10,0) then (0,5)-(10,5), they cover the
                            // rectangle between the two segments.
                            ShowOptions(tuple.Item1.X, tuple.Item1.Y);
                            ShowOptions(tuple.Item2.X, tuple.Item2.Y);
                            ShowOptions(current.Item1.X, current.Item1.Y);
                            ShowOptions(current.Item1.X, current.Item1.Y);
                            ShowOptions(current.Item2.X, current.Item2.Y);
                            ShowOptions(tuple.Item2.X, tuple.Item2.Y);
                            count += 6;
                        }
                        // tuple is replaced only after its quadrilateral is added, so a split that
                        // breaks out above keeps it for the retried pair.
                        tuple = current;
                    }
                    if (count != 0)
                    {
                        ek.Add(new RegistryOptions
                        {
                            ez = clientDesigner != null ? ProcessLoader.ed : ProcessLoader.logCount,
                            fa = SharpDX.Direct3D.PrimitiveTopology.TriangleList,
                            firstFont = index,
                            currentValues = count,
                            fb = toolbar,
                            ShaderResourceView = editorFactory != null ? editorFactory.CopyBuilder(BuildMenuItem, this.textureSlot) : null
                        });
                    }

                    if (!repeatPoints)
                    {
                        return;
                    }
                    ResolveImage();
                    ResolveGroup();
                }
            }
            throw new ArgumentException();
        }
    }
}
