using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D10;
using Quasalia.Controls.SciChart.Rendering.Common;
using System.Windows.Media;
using Quasalia.Controls.ValvoLor.Engine2D;
using Quasalia.Controls.ValvoLor.Engine2D.Tess;
using Point = System.Windows.Point;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    /// <summary>
    /// The current rendering context that allocates painters for point markers, line-series and 3D Geometry on screen.
    /// </summary>
    internal class RegistrySettings : SolutionEditor
    {
        /// <summary>
        /// Instance index of this render context, passed to the texture brush so it can return the
        /// view for this context.
        /// </summary>
        private readonly int uriInstance;

        /// <summary>
        /// Initializes a new instance of the <see cref="RegistrySettings" /> class.
        /// </summary>      
        /// <param name="uriInstance">The instance index of the render context.</param>
        /// <param name="windowCache">The <see cref="SharpDX.Direct3D10.Device"/> passed from the parent render context.</param>
        /// <param name="lastKeywords">The <see cref="SharpDX.Direct3D10.Effect"/> passed from the parent render context.</param>
        public RegistrySettings(int uriInstance, Device windowCache, SharpDX.Direct3D10.Effect lastKeywords)
            : base(uriInstance, windowCache, lastKeywords)
        {
        }

        #region Core brush2D methods

        /// <summary>
        /// Fills the rectangle spanned by two corner points with the brush.
        /// </summary>
        /// <param name="uriInstance">The brush.</param>
        /// <param name="windowCache">The first corner of the rectangle.</param>
        /// <param name="lastKeywords">The opposite corner of the rectangle.</param>
        /// <param name="categoryDisposed">A value passed to the effect when the texture is mapped per primitive.</param>
        public void SearchOptions(IBrush2D uriInstance, Point windowCache, Point lastKeywords, double categoryDisposed)
        {
            // Only solid-colour and texture brushes can be drawn here. Any other IBrush2D fails
            // before any vertex is written.
            if (!(uriInstance is OptionsOptions || uriInstance is PathEditor))
            {
                throw new ArgumentException();
            }

            // Normalising the corners lets the caller pass them in any order. For example, (10,40)
            // and (2,5) give left 2, right 10, top 5, bottom 40.
            float left = (float)Math.Min(windowCache.X, lastKeywords.X);
            float right = (float)Math.Max(windowCache.X, lastKeywords.X);
            float top = (float)Math.Min(windowCache.Y, lastKeywords.Y);
            float bottom = (float)Math.Max(windowCache.Y, lastKeywords.Y);

            // A quad needs six vertices. When that many do not fit in the space left, the batch is
            // flushed and restarted before any vertex is written, so the quad never spans two
            // buffers.
            if (base.SearchOptions <= 6)
            {
                GenerateAssembly();
                DeployToolbar();
            }

            PluginScope config = new PluginScope();

            // The viewport size goes to the shader in every batch. The vertices stay in pixel
            // units and the shader maps them to clip space.
            config.categoryDisposed = (float)base.SearchOptions.Height;
            config.lastKeywords = (float)base.SearchOptions.Width;

            var brush = uriInstance as OptionsOptions;

            if (brush != null)
            {
                var color3 = brush.Color;
                // Colour channels are scaled from 0-255 to 0-1. The alpha is capped by the brush's
                // own opacity value, so opacity can only lower it. For example, A=255 with an
                // opacity of 0.5 gives 0.5.
                config.uriInstance = new Vector4(color3.R / 255f, color3.G / 255f, color3.B / 255f, Math.Min(color3.A / 255f, (float)brush.ViewReference));
            }

            var texture = uriInstance as PathEditor;

            // For a texture mapped per primitive, the rectangle's origin and size are passed so
            // the texture stretches over this rectangle only. In other modes these fields stay
            // zero.
            if (texture != null && texture.MappingMode == TextureMappingMode.PerPrimitive)
            {
                config.filterCache = left;
                config.timerPosition = top;
                config.fontSet = right - left;
                config.addressHandle = bottom - top;
                config.em = (float)categoryDisposed;
            }

            // The start index is captured before the vertices are appended, so the draw call
            // covers exactly the six vertices below.
            int baseIndex = ed;

            // Two triangles, (left,top)-(right,top)-(left,bottom) and
            // (left,bottom)-(right,top)-(right,bottom), share the top-right to bottom-left
            // diagonal and cover the rectangle.
            SearchOptions(left, top);
            SearchOptions(right, top);
            SearchOptions(left, bottom);

            SearchOptions(left, bottom);
            SearchOptions(right, top);
            SearchOptions(right, bottom);

            // Add the draw instruction to the render world
            ef.Add(new NodeStack
            {
                eu = brush != null
                    ? DatabaseDesigner.tetraMesh
                    : texture.MappingMode == TextureMappingMode.PerScreen ? DatabaseDesigner.solidQuads : DatabaseDesigner.texturedQuads,
                ev = PrimitiveTopology.TriangleList,
                uriInstance = baseIndex,
                windowCache = 6,
                ew = config,
                ShaderResourceView = texture != null ? texture.ViewReference(base.SearchOptions, this.uriInstance) : null
            });
        }

        /// <summary>
        /// Draws a triangle mesh. Each points are processed and tessellated into triangles
        /// </summary>
        /// <param name="uriInstance">The brush.</param>
        /// <param name="windowCache">An enumeration of points.</param>
        public void SearchOptions(IBrush2D uriInstance, IEnumerable<Point> windowCache)
        {
            // Same brush rule as the rectangle fill: only solid-colour or texture brushes.
            if (!(uriInstance is OptionsOptions || uriInstance is PathEditor))
            {
                throw new ArgumentException();
            }

            // The vertex buffer state must already exist. Drawing before it is set up throws
            // rather than writing nowhere.
            if (ec == null)
            {
                throw new InvalidOperationException();
            }

            // convert to list for ease of use
            var points = windowCache.ToList();

            // insufficient to truly draw
            if (points.Count < 3)
            {
                // With fewer than three points, nothing is drawn and no draw call is queued.
                return;
            }

            PluginScope config = new PluginScope();

            var brush = uriInstance as OptionsOptions;

            if (brush != null)
            {
                var color3 = brush.Color;
                config.uriInstance = new Vector4(color3.R / 255f, color3.G / 255f, color3.B / 255f, Math.Min(color3.A / 255f, (float)brush.ViewReference));
            }

            config.categoryDisposed = (float)base.SearchOptions.Height;
            config.lastKeywords = (float)base.SearchOptions.Width;

            // do the drawing ...
            // - here we pass to a triangulation routine along with a set of vertices in an array
            // - on return we have a list of triangles we can draw

            Tess tess = new Tess();

            // convert points into the earCut friendly structure
            var inputArray = new ContourVertex[points.Count];
            // Z is always zero. The tessellator works in 3D, but this path is flat screen space.
            for (int i = 0; i < points.Count; i++)
            {
                inputArray[i] = new ContourVertex();
                inputArray[i].Position = new Vec3();
                inputArray[i].Position.X = (float)points[i].X;
                inputArray[i].Position.Y = (float)points[i].Y;
                inputArray[i].Position.Z = 0.0f;
            }

            tess.AddContour(inputArray);

            // Non-zero winding with polygons of size 3 makes the tessellator emit plain triangles
            // whichever way the points run. Self-intersecting outlines are resolved by winding
            // rather than by even-odd.
            tess.Tessellate(WindingRule.NonZero, ElementType.Polygons, 3);

            // Each element is one triangle, so there are three indices per triangle. For example,
            // 4 triangles give 12 vertices.
            int verticesLength = tess.ElementCount * 3;

            // The whole triangulated mesh is written as one draw call. If it does not fit in the
            // space left, the buffer is flushed first instead of splitting the mesh.
            if (base.SearchOptions < verticesLength)
            {
                GenerateAssembly();
                DeployToolbar();
            }

            int baseIndex = ed;

            for (int i = 0; i < verticesLength; i++)
            {
                // Elements hold indices into tess.Vertices. Vertices are expanded here into a
                // plain triangle list because the draw call has no index buffer.
                int index = tess.Elements[i];
                SearchOptions(tess.Vertices[index].Position.X, tess.Vertices[index].Position.Y);
            }

            // Add the draw instruction to the render world
            ef.Add(new NodeStack
            {
                eu = uriInstance is OptionsOptions ? DatabaseDesigner.tetraMesh : DatabaseDesigner.solidQuads,
                ev = PrimitiveTopology.TriangleList,
                uriInstance = baseIndex,
                windowCache = verticesLength,
                ew = config,
                ShaderResourceView = uriInstance is PathEditor ? (uriInstance as PathEditor).ViewReference(base.SearchOptions, this.uriInstance) : null
            });
        }

        /// <summary>
        /// Fills the area between the line through the points and a horizontal baseline, using the brush specified.
        /// </summary>
        /// <param name="uriInstance">The brush.</param>
        /// <param name="windowCache">An enumeration of points, sorted by ascending X.</param>
        /// <param name="lastKeywords">The Y coordinate of the baseline.</param>
        /// <param name="categoryDisposed">Not used.</param>
        /// <param name="fontSet">Not used.</param>
        public void SearchOptions(IBrush2D uriInstance, IEnumerable<Point> windowCache, double lastKeywords, double categoryDisposed, bool fontSet)
        {
            // Same brush rule as the other fills: only solid-colour or texture brushes.
            if (!(uriInstance is OptionsOptions || uriInstance is PathEditor))
            {
                throw new ArgumentException();
            }

            if (ec == null)
            {
                throw new InvalidOperationException();
            }

            PluginScope config = new PluginScope();

            var brush = uriInstance as OptionsOptions;

            if (brush != null)
            {
                var color3 = brush.Color;
                config.uriInstance = new Vector4(color3.R/255f, color3.G/255f, color3.B/255f, Math.Min(color3.A/255f, (float)brush.ViewReference));
            }

            config.categoryDisposed = (float)base.SearchOptions.Height;
            config.lastKeywords = (float)base.SearchOptions.Width;

            // The enumerator is kept outside the outer loop. After a flush, enumeration resumes at
            // the segment that did not fit instead of starting over.
            var prev = windowCache.GetEnumerator();
            // Holds the previous point. It is null only before the first point, so one point alone
            // gives no segment and no draw call.
            Point? cur = null;
            bool replay = false;

            // Each pass of the outer loop fills one batch. It repeats only when the buffer filled
            // up part way through.
            while (true)
            {
                bool temp = false;
                int oldSize = ed;
                int triangleCount = 0;
                while (replay || prev.MoveNext())
                {
                    replay = false;
                    Point prev0 = prev.Current;
                    if (cur != null)
                    {
                        // The point that triggered the break has been read but not drawn. It is
                        // used again after the flush, so the segment cur-to-point goes into the
                        // next batch.
                        if (base.SearchOptions <= 6)
                        {
                            temp = true;
                            replay = true;
                            break;
                        }
                        // Equal X values are allowed, which gives a zero-width segment. A
                        // decreasing X throws partway through, after earlier batches may already
                        // have been queued.
                        if (prev0.X < cur.Value.X)
                        {
                            throw new ArgumentException("x-points in series must be sorted on ascending order.");
                        }

                        // Simple case: both points are over the minvalue
                        if (prev0.Y < lastKeywords && cur.Value.Y < lastKeywords)
                        {
                            SearchOptions(cur.Value);
                            SearchOptions(prev0);

                            SearchOptions((float)prev0.X, (float)lastKeywords);
                            SearchOptions((float)cur.Value.X, (float)cur.Value.Y);

                            SearchOptions((float)prev0.X, (float)lastKeywords);
                            SearchOptions((float)cur.Value.X, (float)lastKeywords);
                            triangleCount += 6;
                        }
                        // apex is at (curx, miny)
                        else if (prev0.Y >= lastKeywords && cur.Value.Y < lastKeywords)
                        {
                            // Linear interpolation finds where the segment crosses the baseline.
                            // For example, cur (0,0), prev (10,20) and a baseline of 10 give x = 0
                            // + 10*(10-0)/(20-0) = 5.
                            double interpolatedPrevX = cur.Value.X + (prev0.X - cur.Value.X)*(lastKeywords - cur.Value.Y)/(prev0.Y - cur.Value.Y);

                            SearchOptions(cur.Value);
                            HideDialog(interpolatedPrevX, lastKeywords);

                            HideDialog(cur.Value.X, lastKeywords);
                            HideDialog(interpolatedPrevX, lastKeywords);

                            HideDialog(prev0.X, lastKeywords);
                            HideDialog(prev0.X, prev0.Y);
                            triangleCount += 6;
                        }
                        // apex is at (prev.x, miny)
                        else if (prev0.Y >= lastKeywords && cur.Value.Y >= lastKeywords)
                        {
                            HideDialog(cur.Value.X, lastKeywords);
                            SearchOptions(prev0);

                            SearchOptions(cur.Value);
                            HideDialog(cur.Value.X, lastKeywords);

                            HideDialog(prev0.X, lastKeywords);
                            SearchOptions(prev0);

                            triangleCount += 6;
                        }
                        // apex is over curx
                        else
                        {
                            // The same crossing formula with the roles reversed. For example, cur
                            // (0,20), prev (10,0) and a baseline of 10 give x = 0 +
                            // 10*(20-10)/(20-0) = 5.
                            double interpolatedCurX = cur.Value.X + (prev0.X - cur.Value.X)*(cur.Value.Y - lastKeywords)/(cur.Value.Y - prev0.Y);

                            HideDialog(cur.Value.X, lastKeywords);
                            HideDialog(interpolatedCurX, lastKeywords);

                            SearchOptions(cur.Value);
                            HideDialog(interpolatedCurX, lastKeywords);

                            SearchOptions(prev0);
                            HideDialog(prev0.X, lastKeywords);
                            triangleCount += 6;
                        }
                    }

                    cur = prev0;
                }

                // A pass that added no segment, such as an empty input or a flush right at the
                // start, queues no draw call.
                if (triangleCount != 0)
                {
                    // Add the draw instruction to the render world
                    ef.Add(new NodeStack
                    {
                        eu = uriInstance is OptionsOptions ? DatabaseDesigner.tetraMesh : DatabaseDesigner.solidQuads,
                        ev = PrimitiveTopology.TriangleList,
                        uriInstance = oldSize,
                        windowCache = triangleCount,
                        ew = config,
                        ShaderResourceView = uriInstance is PathEditor ? (uriInstance as PathEditor).ViewReference(base.SearchOptions, this.uriInstance) : null
                    });
                }
                
                
                // Only a pass that stopped because the buffer was full goes on. A pass that
                // reached the end of the input ends the method.
                if (!temp)
                {
                    break;
                }

                // The current batch is submitted and the buffer is reset. The next pass then
                // starts again from index ed.
                GenerateAssembly();
                DeployToolbar();
            }
        }

        /// <summary>
        /// Fills the band between consecutive pairs of points using the brush specified
        /// </summary>
        /// <param name="uriInstance">The brush to paint in between the points</param>
        /// <param name="windowCache">An enumeration of point pairs bounding the band.</param>
        /// <param name="lastKeywords">Not used.</param>
        /// <param name="categoryDisposed">Not used.</param>
        public void SearchOptions(IBrush2D uriInstance, IEnumerable<Tuple<Point, Point>> windowCache, double lastKeywords = 0.0, bool categoryDisposed = false)
        {
            // Same brush rule as the other fills: only solid-colour or texture brushes.
            if (!(uriInstance is OptionsOptions || uriInstance is PathEditor))
            {
                throw new ArgumentException();
            }

            if (ec == null)
            {
                throw new InvalidOperationException();
            }

            PluginScope config = new PluginScope();

            var brush = uriInstance as OptionsOptions;

            if (brush != null)
            {
                var color3 = brush.Color;
                config.uriInstance = new Vector4(color3.R/255f, color3.G/255f, color3.B/255f, Math.Min(color3.A/255f, (float)brush.ViewReference));
            }

            config.categoryDisposed = (float)base.SearchOptions.Height;
            config.lastKeywords = (float)base.SearchOptions.Width;

            var prev = windowCache.GetEnumerator();
            // prev0 starts as null, so the first pair read only seeds prev0.
            Tuple<Point, Point> prev0 = null;
            bool replay = false;

            while (true)
            {
                bool temp = false;
                int oldSize = ed;
                int triangleCount = 0;
                while (replay || prev.MoveNext())
                {
                    replay = false;
                    Tuple<Point, Point> cur = prev.Current;

                    if (prev0 != null)
                    {
                        // Each band segment needs six vertices. When the buffer is too short, the
                        // loop breaks and the caller flushes before writing.
                        if (base.SearchOptions <= 6)
                        {
                            temp = true;
                            replay = true;
                            break;
                        }

                        // The segment between two consecutive pairs becomes a quad of two
                        // triangles: (p.Item1, p.Item2, c.Item1) and (c.Item1, c.Item2, p.Item2).
                        HideDialog(prev0.Item1.X, prev0.Item1.Y);
                        HideDialog(prev0.Item2.X, prev0.Item2.Y);

                        HideDialog(cur.Item1.X, cur.Item1.Y);

                        HideDialog(cur.Item1.X, cur.Item1.Y);
                        HideDialog(cur.Item2.X, cur.Item2.Y);
                        HideDialog(prev0.Item2.X, prev0.Item2.Y);
                        triangleCount += 6;
                    }

                    prev0 = cur;
                }

                if (triangleCount != 0)
                {
                    // Add the draw instruction to the render world
                    ef.Add(new NodeStack
                    {
                        eu = uriInstance is OptionsOptions ? DatabaseDesigner.tetraMesh : DatabaseDesigner.solidQuads,
                        ev = PrimitiveTopology.TriangleList,
                        uriInstance = oldSize,
                        windowCache = triangleCount,
                        ew = config,
                        ShaderResourceView = uriInstance is PathEditor ? (uriInstance as PathEditor).ViewReference(base.SearchOptions, this.uriInstance) : null
                    });
                }
                
                // Only a pass that stopped because the buffer was full goes on. After the flush,
                // enumeration resumes from the same enumerator.
                if (!temp)
                {
                    break;
                }

                GenerateAssembly();
                DeployToolbar();
            }
        }

        #endregion
    }
}
