/*
 * Turns a pen and a sequence of 2D points into line vertex batches. SearchOptions splits the line
 * into dash pairs when the pen has a dash pattern, then picks a topology and a render type from
 * thickness and antialiasing. It writes one vertex per point and either adds a NodeStack to ef or
 * extends the previous one when matching two-point segments follow each other. Lines whose vertex
 * count exceeds ee go instead through RenderInChunks, which writes several batches via
 * RenderChunk.
 */
namespace Quasalia.Controls.ValvoLor.Wpf
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Quasalia.Controls.SciChart.Common.Extensions;
    using Quasalia.Controls.SciChart.Rendering.Common;

    using SharpDX;
    using SharpDX.Direct3D;
    using SharpDX.Direct3D10;
    using SharpDX.DXGI;

    using Device = SharpDX.Direct3D10.Device;
    using Point = System.Windows.Point;
    using PrimitiveTopology = SharpDX.Direct3D.PrimitiveTopology;

    internal class ProcessSettings : SolutionEditor
    {
        protected const float HalfThicknessFactor = 0.5f;

        public ProcessSettings(int capacity, Device device, Effect effect)
            : base(capacity, device, effect)
        {
        }

        public override void ViewReference()
        {
            // Signature of pass 0 of technique 0. The offsets 0 and 8 match the 12-byte stride
            // from SelectClient.
            var technique = ei.GetTechniqueByIndex(0);
            EffectPass pass = technique.GetPassByIndex(0);
            var bytecode = pass.Description.Signature;
            el = new InputLayout(
                     ea, 
                     (byte[])bytecode, 
                     new[]
                         {
                             new InputElement(QueueLoader.ViewReference(2470), 0, Format.R32G32_Float, 0, 0), 
                             new InputElement(QueueLoader.ViewReference(2540), 0, Format.B8G8R8A8_UNorm, sizeof(float) * 2, 0)
                         }
                     );
        }

        public override int SelectClient()
        {
            return Vector2.SizeInBytes + sizeof(float);
        }

        /// <summary>
        /// Returns a zero point on every path. It throws ArgumentNullException for null points,
        /// ArgumentException when the pen is not an AssemblyStream, and InvalidOperationException
        /// when ec is null. The cast to IDashSplittingContext throws if the pen does not implement
        /// it.
        /// </summary>
        public Point SearchOptions(IPen2D pen, IEnumerable<Point> points, bool option)
        {
            if (points == null)
            {
                throw new ArgumentNullException(QueueLoader.ViewReference(2551));
            }

            var style = pen as AssemblyStream;
            if (style == null)
            {
                throw new ArgumentException();
            }

            if (ec == null)
            {
                throw new InvalidOperationException();
            }

            var isDashed = false;
            var dashContext = (IDashSplittingContext)pen;
            // A dash array needs at least two entries to count as a pattern. Each consecutive pair
            // of input points is split into dashes, and each dash becomes its own start and end
            // pair, ready for a LineList.
            if (dashContext.StrokeDashArray != null && dashContext.StrokeDashArray.Length > 1)
            {
                isDashed = true;
                var dashPoints = new List<Point>();
                var previous = new Point(0, 0);
                var index = 0;
                foreach (var current in points)
                {
                    // The first point only seeds previous; segments begin at the second point.
                    if (index > 0)
                    {
                        foreach (var dash in EnumerableExtensions.SplitLineIntoDashes(previous, current, ((SolutionEditor)this).SearchOptions, dashContext))
                        {
                            dashPoints.Add(new Point(dash.Item1, dash.Item2));
                            dashPoints.Add(new Point(dash.Item3, dash.Item4));
                        }
                    }

                    previous = current;
                    index++;
                }

                points = dashPoints;
            }

            var antiAlias = pen.Antialiased;

            var colourCode = style.ColorCode;
            var thickness = style.StrokeThickness;

            var isThick = thickness > 1;

            var pointCount = points.Count();

            PrimitiveTopology topology;
            // Two points, or dash pairs, are drawn as independent segments and never take the
            // thick path. Longer lines use a strip, with adjacency when the stroke is thicker than
            // 1.
            if (pointCount == 2 || isDashed)
            {
                isThick = false;
                topology = PrimitiveTopology.LineList;
            }
            else
            {
                topology = isThick ? PrimitiveTopology.LineStripWithAdjacency : PrimitiveTopology.LineStrip;
            }

            // One render type for each combination of thick and antialiased.
            DatabaseDesigner floatIntType;
            if (isThick)
            {
                if (antiAlias)
                {
                    floatIntType = DatabaseDesigner.windowCache;
                }
                else
                {
                    floatIntType = DatabaseDesigner.categoryDisposed;
                }
            }
            else if (antiAlias)
            {
                floatIntType = DatabaseDesigner.uriInstance;
            }
            else
            {
                floatIntType = DatabaseDesigner.lastKeywords;
            }

            var antiAliasWidthFactor = 0f;
            if (antiAlias)
            {
                antiAliasWidthFactor = 1f;
            }

            // em is half of the stroke width minus the antialias margin: thickness 3 gives 1 with
            // antialiasing and 1.5 without.
            var system = new PluginScope
                                {
                                    em =
                                        (thickness - antiAliasWidthFactor)
                                        * 0.5f,
                                    uriInstance = new Vector4(1.0f, 1.0f, 1.0f, 1.0f),
                                    windowCache = antiAliasWidthFactor,
                                    categoryDisposed = (float)((SolutionEditor)this).SearchOptions.Height,
                                    lastKeywords = (float)((SolutionEditor)this).SearchOptions.Width
                                };

            var offset = 0;
            var lastIndex = pointCount - 1;
            // Thick strips write the first and last points twice, hence two extra vertices: four
            // points become p0, p0, p1, p2, p3, p3. In a strip with adjacency the outer vertices
            // serve only as neighbours, so the duplicates let the drawn segments reach both ends.
            if (isThick)
            {
                pointCount += 2;
            }

            // Over the limit, the points are written in chunks and the end duplication and merging
            // below are skipped.
            if (pointCount > ee)
            {
                RenderInChunks(system, floatIntType, topology, colourCode, points);
                return new Point(0,0);
            }

            if (((SolutionEditor)this).SearchOptions < pointCount)
            {
                GenerateAssembly();
                DeployToolbar();
            }

            var offsetForLine = ed;
            var count = 0;
            foreach (var point in points)
            {
                var x = (float)point.X;
                var y = (float)point.Y;
                HideDialog(x, y, colourCode);
                count++;
                if (isThick)
                {
                    if (offset == 0 || offset == lastIndex)
                    {
                        HideDialog(x, y, colourCode);
                        count++;
                    }
                }

                offset++;
            }

            var prevSegment = SearchOptions();
            var isAppended = false;

            // if the last render operation was the same, append
            // the new operation to the last one as well
            if (prevSegment != null && prevSegment.ev == topology && pointCount == 2
                && prevSegment.eu.Equals(floatIntType) && system.em.Equals(prevSegment.ew.em))
            {
                isAppended = true;
                prevSegment.windowCache += 2;
            }

            if (!isAppended)
            {
                ef.Add(
                    new NodeStack
                        {
                            eu = floatIntType, 
                            uriInstance = offsetForLine, 
                            windowCache = count, 
                            ev = topology, 
                            ew = system
                        });
            }

            return new Point(0, 0);
        }

        /// <summary>
        /// Splits the supplied dataset into chunks and renders the chunks as separate draw calls, in order to overcome buffer size limitation.
        /// </summary>
        /// <param name="style">render settings</param>
        /// <param name="renderType">render type</param>
        /// <param name="topology">primitive topology</param>
        /// <param name="colourCode">colour code argument</param>
        /// <param name="points">points passed</param>
        private void RenderInChunks(
            PluginScope style, 
            DatabaseDesigner renderType, 
            PrimitiveTopology topology, 
            int colourCode, 
            IEnumerable<Point> points)
        {
            // overflow counts full chunks of ee points and leftOver holds the rest. Each full
            // chunk is written with a size of 65536, and the offset advances by the same amount.
            var overflow = points.Count() / ee;
            var leftOver = points.Count() % ee;

            var offset = 0;
            for (var i = 0; i < overflow; i++)
            {
                RenderChunk(style, renderType, topology, colourCode, points, offset, 65536);
                offset += 65536;
            }

            if (leftOver > 0)
            {
                RenderChunk(style, renderType, topology, colourCode, points, offset, leftOver);
            }

            // GenerateAssembly and DeployToolbar run once more after every chunk has been
            // recorded.
            GenerateAssembly();
            DeployToolbar();
        }

        private void RenderChunk(
            PluginScope style, 
            DatabaseDesigner renderType, 
            PrimitiveTopology topology, 
            int colourCode, 
            IEnumerable<Point> points, 
            int startIndex, 
            int chunkSize)
        {
            GenerateAssembly();
            DeployToolbar();

            var count = 0;
            // For strips, each chunk after the first starts one point earlier so it joins the
            // previous one: startIndex 65536 gives first 65535 and a chunk of 65537 vertices.
            // LineList pairs stand alone, so they get no overlap.
            var first = startIndex > 0 && topology != PrimitiveTopology.LineList ? startIndex - 1 : startIndex;
            var size = startIndex + chunkSize;

            // The whole sequence is enumerated for every chunk, and only points with an index in
            // [first, size) are written.
            foreach (var point in points)
            {
                if (count >= first && count < size)
                {
                    var x = (float)point.X;
                    var y = (float)point.Y;
                    HideDialog(x, y, colourCode);
                }

                count++;
            }

            // Each chunk batch is recorded with start 0, after GenerateAssembly and DeployToolbar
            // have run at the top of this method.
            ef.Add(
                new NodeStack
                    {
                        eu = renderType, 
                        uriInstance = 0, 
                        windowCache = size - first, 
                        ev = topology, 
                        ew = style
                    });
        }
    }
}
