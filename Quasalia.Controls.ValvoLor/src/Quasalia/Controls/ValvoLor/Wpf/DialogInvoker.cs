/*
 * Writes polylines as 12-byte vertices of position and packed color, and groups them into line
 * batches that the base class draws. A dashed pen first turns the polyline into start/end pairs
 * drawn as a line list. An undashed line becomes a line list when it has exactly two points;
 * otherwise it becomes a line strip, or a strip with adjacency when thicker than 1, in which case
 * its first and last points are written twice. A line larger than the whole buffer goes through
 * DrawInChunks and DrawChunk, which flush and remap for every piece. Two-point lines with the same
 * technique and half thickness as a preceding line-list batch extend that batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D10;
using SharpDX.D3DCompiler;
using SharpDX.DXGI;

using Device = SharpDX.Direct3D10.Device;
using Buffer = SharpDX.Direct3D10.Buffer;

using Point = System.Windows.Point;

using Quasalia.Controls.SciChart.Rendering.Common;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal class DialogInvoker : ActivatorManager
    {
        protected const float firstFont = 0.5f;

        #region Constructors
        public DialogInvoker(int bufferSize, Device device, Effect effect)
            : base(bufferSize, device, effect)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Same pass lookup as the base, but with technique 0 and a second element: four color
        /// bytes at offset 8. Each vertex therefore spans the 12 bytes that JoinControl returns and
        /// ShowOptions(float, float, Int32) writes.
        /// </summary>
        public override void CopyBuilder()
        {
            // Retrieve the shader technique from the effect
            EffectTechnique technique = this.en.GetTechniqueByIndex(0);
            EffectPass pass = technique.GetPassByIndex(0);

            ShaderBytecode inputSignature;
            inputSignature = pass.Description.Signature;

            // Creates the input layout used during rendering
            var layout = new InputLayout(this.ef, inputSignature, new[]
                {
                    new InputElement(SymbolList.CopyBuilder(2470), 0, Format.R32G32_Float, 0, 0),
                    new InputElement(SymbolList.CopyBuilder(2540), 0, Format.B8G8R8A8_UNorm, 8, 0)
                }
                );

            this.eq = layout;
        }

        public override Int32 JoinControl()
        {
            return Vector2.SizeInBytes + 4;
        }

        /// <summary>
        /// Throws unless points is non-null, the pen is a ClientInvoker and a mapping is open. The
        /// returned point is always (0, 0).
        /// </summary>
        public Point BuildMenuItem(IPen2D strokePen, IEnumerable<Point> points, Boolean reserved)
        {
            if (points == null)
            {
                throw new ArgumentNullException(SymbolList.CopyBuilder(2551));
            }

            ClientInvoker pen = strokePen as ClientInvoker;
            if (pen == null)
            {
                throw new ArgumentException();
            }

            if (this.eh == null)
            {
                throw new InvalidOperationException();
            }

            bool hasDashedLineStyle = false;

            var thispoint = new Point(0, 0);
            var point = new Point(0, 0);

            var pointCount = 0;
            var segments = new List<Point>();
            
            // Dashes apply only when there is more than one dash entry. Each pair of consecutive
            // points goes through SplitLineIntoDashes, and each returned tuple adds its start and
            // end. For example, three points give the dashes of two segments as an even-length
            // list of pairs.
            if (strokePen.StrokeDashArray != null)
            {
                if (strokePen.StrokeDashArray.Length > 1)
                {
                    hasDashedLineStyle = true;
                    
                    foreach (var windowsPoint in points)
                    {
                        point = windowsPoint;
                        
                        if (pointCount > 0)
                        {
                            var dashLineSegments = SciChart.Common.Extensions.EnumerableExtensions.SplitLineIntoDashes(thispoint, point, this.ViewportSize, strokePen);

                            foreach (var tuple in dashLineSegments)
                            {
                                segments.Add(new Point(tuple.Item1, tuple.Item2));
                                segments.Add(new Point(tuple.Item3, tuple.Item4));
                            }
                        }

                        thispoint = point;
                        pointCount++;
                    }

                    points = segments;
                }
            }


            var antialiasing = strokePen.Antialiased;

            var colorCode = pen.ColorCode;
            
            var thickness = pen.StrokeThickness;

            var thickLine = thickness > 1.0f;

            var vertexTotalCount = points.Count();

            PrimitiveTopology topology;

            // For example, two points, or any dashed line, give LineList with the thin techniques.
            // Five points at thickness 3 give LineStripWithAdjacency, and five at thickness 1 give
            // LineStrip.
            if (vertexTotalCount == 2 || hasDashedLineStyle)
            {
                thickLine = false;
                topology = PrimitiveTopology.LineList;
            }
            else
            {
                topology = thickLine
                        ? PrimitiveTopology.LineStripWithAdjacency
                        : PrimitiveTopology.LineStrip;
            }

            ProcessLoader techniqueName;
            if (thickLine)
            {
                techniqueName = antialiasing
                                        ? ProcessLoader.currentValues
                                        : ProcessLoader.containerInstance;
            }
            else
            {
                techniqueName = antialiasing
                                        ? ProcessLoader.firstFont
                                        : ProcessLoader.currentId;
            }

            // With antialiasing, one unit of thickness is held back for the edge falloff. For
            // example, thickness 3 gives HalfOfThickness = (3 - 1) * 0.5 = 1, and without antialiasing HalfOfThickness =
            // 1.5.
            float currentIsNotLast = 0.0f;
            
            if (antialiasing)
            {
                currentIsNotLast = 1.0f;
            }

            // The constants' color stays white; the real color travels in each vertex.
            var constants = new ToolbarDesigner
            {
                HalfOfThickness = (thickness - currentIsNotLast) * 0.5f,
                Color = new Vector4(1, 1, 1, 1),
                SmoothBorderThickness = currentIsNotLast,
                ViewportHeight = (float)this.ViewportSize.Height,
                ViewportWidth = (float)this.ViewportSize.Width,
            };

            Int32 currentOffset = 0;

            // A thick strip needs one adjacency vertex at each end, so the count checked against
            // capacity includes both.
            if (thickLine)
            {
                vertexTotalCount += 2;
            }

            // A line larger than the whole buffer is drawn at once in pieces, and no batch for it
            // is left in ek afterwards.
            if (vertexTotalCount > this.ej)
            {
                this.DrawInChunks(constants, techniqueName, topology, colorCode, points);
                return new Point(0, 0);
            }

            // Flushing before writing keeps the whole line inside one mapping, so a single batch
            // with one start offset can cover it. The flush also draws every earlier batch.
            if (this.RemainingVertexCapacity < vertexTotalCount)
            {
                this.ResolveImage();
                this.ResolveGroup();
            }

            Int32 start = this.ei;
            Int32 count = 0;

            foreach (var item in points)
            {
                float pointX = (float)item.X;
                float pointY = (float)item.Y;
                this.ShowOptions(pointX, pointY, colorCode);

                count++;
                
                if (thickLine)
                {
                    // vertexTotalCount already includes the 2 extra vertices, so the last-index
                    // test subtracts 3 from the padded count to reach the final point.
                    if (currentOffset == 0 
                        || currentOffset == vertexTotalCount - 3)
                    {
                        // For four thick points, vertexTotalCount is 6 and the duplicates land at
                        // offsets 0 and 3. The writes are p0 p0 p1 p2 p3 p3, giving a count of 6.
                        this.ShowOptions(pointX, pointY, colorCode);
                        count++;
                    }
                }

                currentOffset++;
            }

            RegistryOptions last = this.BuildMenuItem();
            
            Boolean mergeMustBeDone = false;

            // Merging needs a LineList last batch and a two-point line. Every write here either
            // adds a batch ending at ei or extends one, so the two new vertices directly follow
            // the last batch's range and adding 2 to its count covers them. Colors need no check
            // because they are stored per vertex.
            if (last != null && last.fa == topology && vertexTotalCount == 2)
            {
                if (last.ez.Equals(techniqueName)
                    && constants.HalfOfThickness.Equals(last.fb.HalfOfThickness))
                {
                    mergeMustBeDone = true;
                    last.currentValues += 2;
                }
            }

            if (!mergeMustBeDone)
            {
                this.ek.Add(new RegistryOptions
                {
                    ez = techniqueName,
                    firstFont = start,
                    currentValues = count,
                    fa = topology,
                    fb = constants
                });
            }

            return new Point(0, 0);
        }

        /// <summary>
        /// Splits an over-large line into pieces drawn from separate buffer fills, then leaves a
        /// fresh mapping for the caller. A strip piece repeats the last point of the piece before,
        /// so a line strip keeps the segment across each piece boundary.
        /// </summary>
        private void DrawInChunks(ToolbarDesigner constants, ProcessLoader techniqueName, PrimitiveTopology topology, Int32 colorCode, IEnumerable<Point> points)
        {
            // The point count is divided by the capacity ej to get the number of full pieces and
            // the remainder. For example, 2500 points with ej 1000 give 2 full pieces and a
            // remainder of 500.
            Int32 chunks = points.Count() / this.ej;
            Int32 last = points.Count() % this.ej;

            Int32 offset = 0;
            for (Int32 i = 0; i < chunks; i++)
            {
                this.DrawChunk(constants, techniqueName, topology, colorCode, points, offset, 65536);
                offset += 65536;
            }

            if (last > 0)
            {
                this.DrawChunk(constants, techniqueName, topology, colorCode, points, offset, last);
            }

            this.ResolveImage();
            this.ResolveGroup();
        }

        private void DrawChunk(ToolbarDesigner constants, ProcessLoader techniqueName, PrimitiveTopology topology, Int32 colorCode, IEnumerable<Point> points, Int32 firstIndex, Int32 vertexCount)
        {
            // Each piece draws what is pending and starts a fresh mapping, so its vertices begin
            // at 0, which is why its batch uses start 0.
            this.ResolveImage();
            this.ResolveGroup();

            Int32 curr = 0;
            // Strip pieces after the first start one point early so the segment joining them to
            // the previous piece is drawn; line lists hold whole pairs and do not. For a strip
            // with firstIndex 1000 and vertexCount 500, first is 999, to is 1500, and 501 vertices
            // are written.
            Int32 first = firstIndex > 0 && topology != PrimitiveTopology.LineList ? firstIndex - 1 : firstIndex;
            Int32 to = firstIndex + vertexCount;

            // The whole sequence is enumerated for each piece, keeping indices from first up to,
            // but not including, to.
            foreach (var point in points)
            {
                if (curr >= first)
                {
                    if (curr < to)
                    {
                        float x = (float)point.X;
                        float y = (float)point.Y;
                        this.ShowOptions(x, y, colorCode);
                    }
                }
                curr++;
            }

            this.ek.Add(new RegistryOptions
                            {
                                ez = techniqueName,
                                firstFont = 0,
                                currentValues = to - first,
                                fa = topology,
                                fb = constants
                            });
        }
        #endregion
    }
}
