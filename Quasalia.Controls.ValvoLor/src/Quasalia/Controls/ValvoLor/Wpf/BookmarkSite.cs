/*
 * Builds vertex batches for a height-field surface drawn as a triangle mesh over a fixed 100 by
 * 100 area in X and Z, and also for single line segments and free triangle lists. The four public
 * surface entry points differ only in how vertex colours are chosen and which StubType and colour
 * settings they pass. All of them call RenderSurface, which walks every grid cell, takes
 * per-vertex normals from neighbouring heights via CalcNormal, and can add vertical skirts through
 * RenderEdges. Each drawing method reads ed as its start before writing, counts what it writes,
 * and adds one DatabaseSet describing the batch to eg.
 */
namespace Quasalia.Controls.ValvoLor.Wpf
{
    using System;

    using Quasalia.Controls.SciChart.Rendering.Common;

    using SharpDX;
    using SharpDX.Direct3D;
    using SharpDX.Direct3D10;
    using SharpDX.DXGI;

    using Color = System.Windows.Media.Color;
    using Device = SharpDX.Direct3D10.Device;
    using PrimitiveTopology = SharpDX.Direct3D.PrimitiveTopology;

    internal class BookmarkSite : SolutionEditor
    {
        /// <summary>
        /// Total extent of the surface along X. The cells divide it evenly, so the surface spans 0
        /// to 100 whatever xCount is.
        /// </summary>
        private float gridWidth = 100f;

        /// <summary>
        /// Total extent along Z, divided evenly by the zCount - 1 cell rows in the same way as
        /// gridWidth.
        /// </summary>
        private float gridDepth = 100f;

        public BookmarkSite(int capacity, Device device, Effect effect)
            : base(capacity, device, effect)
        {
        }

        public override void ViewReference()
        {
            // Builds the layout from the signature of pass 0 of technique 1. The element offsets
            // 0, 12 and 24 bytes describe a float3, a second float3 and a 4-byte B8G8R8A8 colour,
            // and they must stay in step with SelectClient.
            var technique = ei.GetTechniqueByIndex(1);
            EffectPass pass = technique.GetPassByIndex(0);
            var bytecode = pass.Description.Signature;
            el = new InputLayout(
                ea, (byte[])bytecode, 
                new[]
                    {
                        new InputElement(QueueLoader.ViewReference(2470), 0, Format.R32G32B32_Float, 0, 0), 
                        new InputElement(QueueLoader.ViewReference(2564), 0, Format.R32G32B32_Float, sizeof(float) * 3, 0), 
                        new InputElement(QueueLoader.ViewReference(2540), 0, Format.B8G8R8A8_UNorm, (2 * 3) * sizeof(float), 0)
                    });
        }

        public override int SelectClient()
        {
            // Vertex stride is 12 + 12 + 4 = 28 bytes, matching the layout offsets. The packed
            // colour is sized as one float because both take 4 bytes.
            return Vector3.SizeInBytes + Vector3.SizeInBytes + sizeof(float);
        }

        /// <summary>
        /// Per-vertex colouring reads colours at corner indices, so it needs xCount by zCount
        /// entries indexed [x][z].
        /// </summary>
        public void SearchOptions(float[][] heights, uint[][] colours, int xCount, int zCount, bool renderEdges)
        {
            var type = StubType.windowCache;
            var get = new VertexColourProvider(colours);
            RenderSurface(heights, get, xCount, zCount, type, renderEdges, Vector4.Zero, Vector4.Zero);
        }

        /// <summary>
        /// Per-cell colouring gives all four corners of a cell colours[x][z], so each cell is
        /// flat-coloured. Here colours needs only (xCount - 1) by (zCount - 1) entries.
        /// </summary>
        public void HideDialog(float[][] heights, uint[][] colours, int xCount, int zCount, bool renderEdges)
        {
            var type = StubType.windowCache;
            var get = new CellColourProvider(colours);
            RenderSurface(heights, get, xCount, zCount, type, renderEdges, Vector4.Zero, Vector4.Zero);
        }

        /// <summary>
        /// Single-colour surface: every vertex gets the same packed colour.
        /// </summary>
        public void SearchOptions(float[][] heights, uint colour, int xCount, int zCount, bool renderEdges)
        {
            var type = StubType.windowCache;
            var get = new ConstantColourProvider(colour);
            RenderSurface(heights, get, xCount, zCount, type, renderEdges, Vector4.Zero, Vector4.Zero);
        }

        /// <summary>
        /// Grid-textured surface: every vertex colour is uint.MaxValue, and the grid parameters
        /// travel in the two Vector4 settings, with a different StubType.
        /// </summary>
        public void SearchOptions(float[][] heights, Color gridColour, float gridValue, int xCount, int zCount, bool renderEdges)
        {
            var type = StubType.lastKeywords;
            var get = new ConstantColourProvider(uint.MaxValue);
            // Only the X component carries gridValue; the other three components are zero.
            var frontColor = new Vector4(gridValue, 0f, 0f, 0f);
            // Converts 0-255 channels to 0-1 floats, e.g. R = 255 gives 1.0 and R = 128 gives
            // about 0.502.
            var backColor = new Vector4(gridColour.R / 255f, gridColour.G / 255f, gridColour.B / 255f, gridColour.A / 255f);

            RenderSurface(heights, get, xCount, zCount, type, renderEdges, frontColor, backColor);
        }

        /// <summary>
        /// Emits two triangles per grid cell, plus the skirt triangles when renderEdges is set, and
        /// records them all as one TriangleList batch. xCount and zCount are vertex counts per
        /// axis, so each must be at least 2. heights must hold xCount columns of zCount values, and
        /// colours must cover whatever indices the chosen provider reads.
        /// </summary>
        private void RenderSurface(
            float[][] heights, 
            DirectoryDesigner colours, 
            int xCount, 
            int zCount, 
            StubType type, 
            bool renderEdges, 
            Vector4 frontColour, // texture grid front colour
            Vector4 backColour // texture grid back colour
            )
        {
            // Vertex budget is six per cell, plus six per skirt quad on both sides of each axis
            // when edges are on. For xCount = 5 and zCount = 4 that is 4 * 3 * 6 = 72, and with
            // edges 72 + 48 + 36 = 156, exactly what RenderEdges writes.
            var numberOfPointsExpected = (xCount - 1) * (zCount - 1) * 6;
            if (renderEdges)
            {
                numberOfPointsExpected += (xCount - 1) * 6 * 2;
                numberOfPointsExpected += (zCount - 1) * 6 * 2;
            }

            if (ec == null)
            {
                throw new InvalidOperationException();
            }

            var drawMethod = PrimitiveTopology.TriangleList;
            
            var settings = new DomainLayout
                                   {
                                       eq = frontColour,
                                       er = backColour
                                   };

            // If the base SearchOptions value is below the budget, GenerateAssembly and
            // DeployToolbar run before any vertex is written.
            if (((SolutionEditor)this).SearchOptions < numberOfPointsExpected)
            {
                GenerateAssembly();
                DeployToolbar();
            }

            // Start of this batch, read before the loops write anything. It is stored in the
            // DatabaseSet together with count.
            var offset = ed;
            var count = 0;

            // generate starting points
            var point1 = new Vector3();  
            var point2 = new Vector3();
            var point3 = new Vector3();
            var point4 = new Vector3();

            var normal1 = new Vector3();
            var normal2 = new Vector3();
            var normal3 = new Vector3();
            var normal4 = new Vector3();

            // texture colours for each point
            var tex1 = 0u;
            var tex2 = 0u;
            var tex3 = 0u;
            var tex4 = 0u;

            // operate left side to right / front to back
            var stepX = this.gridWidth / (xCount - 1);
            var stepZ = this.gridDepth / (zCount - 1);
            var currX = 0f;
            var currZ = 0f;
            
            for (var z = 0; z < zCount - 1; z++)
            {
                // Walks the cells along X within each Z row. The four corners are taken in the
                // order (x, z), (x+1, z), (x+1, z+1), (x, z+1), and the flags passed to the colour
                // provider say which corner of cell (x, z) is meant.
                for (var x = 0; x < xCount - 1; x++)
                {
                    // calculate position
                    point1.X = currX;
                    point1.Y = heights[x][z];
                    point1.Z = currZ;
                    // Normals are computed per grid vertex rather than per cell, so neighbouring
                    // cells get the same normal at a shared corner.
                    normal1 = CalcNormal(heights, xCount, zCount, x, z);
                    tex1 = colours.ViewReference(x, z, false, false);

                    point2.X = currX + stepX;
                    point2.Y = heights[x + 1][z];
                    point2.Z = currZ;
                    normal2 = CalcNormal(heights, xCount, zCount, x + 1, z);
                    tex2 = colours.ViewReference(x, z, true, false);

                    point3.X = currX + stepX;
                    point3.Y = heights[x + 1][z + 1];
                    point3.Z = currZ + stepZ;
                    normal3 = CalcNormal(heights, xCount, zCount, x + 1, z + 1);
                    tex3 = colours.ViewReference(x, z, true, true);

                    point4.X = currX;
                    point4.Y = heights[x][z + 1];
                    point4.Z = currZ + stepZ;
                    normal4 = CalcNormal(heights, xCount, zCount, x, z + 1);
                    tex4 = colours.ViewReference(x, z, false, true);

                    // render the set of points
                    SearchOptions(point1, normal1, tex1);
                    SearchOptions(point2, normal2, tex2);
                    SearchOptions(point3, normal3, tex3);
                    
                    // The quad is split along the point1-point3 diagonal into triangles 1-2-3 and
                    // 1-3-4, both listed with the same winding.
                    SearchOptions(point1, normal1, tex1);
                    SearchOptions(point3, normal3, tex3);
                    SearchOptions(point4, normal4, tex4);

                    count += 6;
                    currX += stepX;
                }

                currZ += stepZ;
                // X restarts at zero for each new Z row.
                currX = 0f;
            }

            // render the outside edges
            if (renderEdges)
            {
                // Skirt vertices are written right after the surface vertices, so the single batch
                // below counts both.
                count += RenderEdges(heights, colours, xCount, zCount);
            }

            // One batch for the whole surface, carrying the type and settings chosen by the
            // calling overload.
            eg.Add(
                new DatabaseSet
                    {
                       ez = type,
                       uriInstance = offset,
                       windowCache = count,
                       fa = drawMethod,
                       fb = settings
                    });
        }

        /// <summary>
        /// Builds vertical walls from the surface border down to Y = 0 on all four sides and
        /// returns how many vertices it wrote. The first pass covers the X = 0 and X = gridWidth
        /// sides with one quad per Z step. The second pass covers the Z = 0 and Z = gridDepth sides
        /// with one quad per X step. Each wall gets one flat normal along its axis, pointing away
        /// from the surface.
        /// </summary>
        private int RenderEdges(
            float[][] heights, 
            DirectoryDesigner colours, 
            int xCount, 
            int zCount)
        {
            var count = 0;

            // generate starting points
            var point1 = new Vector3();
            var point2 = new Vector3();
            var point3 = new Vector3();
            var point4 = new Vector3();

            // texture colours for each point
            var tex1 = 0u;
            var tex2 = 0u;
            var tex3 = 0u;
            var tex4 = 0u;

            // vertex normals
            var normal = new Vector3();

            // operate left side to right / front to back
            var stepX = this.gridWidth;
            var stepZ = this.gridDepth / (zCount - 1);
            var currX = 0f;
            var currZ = 0f;
            normal = new Vector3(0, 1, 0);

            for (var z = 0; z < zCount - 1; z++)
            {
                // first edge side
                for (var x = 0; x < xCount; x += xCount - 1)
                {
                    // Cell column for colour lookups. The far side uses the last cell, xCount - 2,
                    // with nextX set, so with xCount = 5 a vertex provider reads column 4 and a
                    // cell provider reads column 3.
                    var cx = x > 0 ? x - 1 : x;
                    // calculate position
                    point1.X = currX;
                    point1.Y = heights[x][z];
                    point1.Z = currZ;
                    tex1 = colours.ViewReference(cx, z, x > 0, false);

                    point2.X = currX;
                    // The bottom corners sit at Y = 0, so each wall spans between the border
                    // height and zero.
                    point2.Y = 0;
                    point2.Z = currZ;
                    tex2 = colours.ViewReference(cx, z, x > 0, false);

                    point3.X = currX;
                    point3.Y = 0;
                    point3.Z = currZ + stepZ;
                    tex3 = colours.ViewReference(cx, z, x > 0, true);

                    point4.X = currX;
                    point4.Y = heights[x][z + 1];
                    point4.Z = currZ + stepZ;
                    tex4 = colours.ViewReference(cx, z, x > 0, true);

                    // render the set of points
                    if (x == 0)
                    {
                        // The two X sides list the same corners in opposite orders (1-3-2 and
                        // 1-4-3 here, 1-2-3 and 1-3-4 below), matching their opposite normals.
                        normal = new Vector3(-1, 0, 0);
                        SearchOptions(point1, normal, tex1);
                        SearchOptions(point3, normal, tex3);
                        SearchOptions(point2, normal, tex2);
                        SearchOptions(point1, normal, tex1);
                        SearchOptions(point4, normal, tex4);
                        SearchOptions(point3, normal, tex3);
                    }
                    else
                    {
                        normal = new Vector3(1, 0, 0);
                        SearchOptions(point1, normal, tex1);
                        SearchOptions(point2, normal, tex2);
                        SearchOptions(point3, normal, tex3);
                        
                        SearchOptions(point1, normal, tex1);
                        SearchOptions(point3, normal, tex3);
                        SearchOptions(point4, normal, tex4);
                    }

                    count += 6;
                    currX += stepX;
                }

                currZ += stepZ;
                currX = 0f;
            }

            // second edge side
            currX = 0f;
            currZ = 0f;
            // The second pass swaps the roles of the axes: X steps one cell at a time and Z jumps
            // the full depth to reach the far side.
            stepX = this.gridWidth / (xCount - 1);
            stepZ = this.gridDepth;
            // Runs only for z = 0 and z = zCount - 1. cz picks the last cell row for the far side,
            // as cx does in the first pass.
            for (var z = 0; z < zCount; z += zCount - 1)
            {
                var cz = z > 0 ? z - 1 : z;
                for (var x = 0; x < xCount - 1; x++)
                {
                    // calculate position
                    point1.X = currX;
                    point1.Y = heights[x][z];
                    point1.Z = currZ;
                    tex1 = colours.ViewReference(x, cz, false, z > 0);

                    point2.X = currX;
                    point2.Y = 0f;
                    point2.Z = currZ;
                    tex2 = colours.ViewReference(x, cz, false, z > 0);

                    point3.X = currX + stepX;
                    point3.Y = 0f;
                    point3.Z = currZ;
                    tex3 = colours.ViewReference(x, cz, true, z > 0);

                    point4.X = currX + stepX;
                    point4.Y = heights[x + 1][z];
                    point4.Z = currZ;
                    tex4 = colours.ViewReference(x, cz, true, z > 0);

                    // render the set of points
                    if (z == 0)
                    {
                        // Here the near side uses 1-2-3 and 1-3-4 and the far side uses the
                        // reversed order, mirroring the X sides.
                        normal = new Vector3(0, 0, -1);
                        SearchOptions(point1, normal, tex1);
                        SearchOptions(point2, normal, tex2);
                        SearchOptions(point3, normal, tex3);
                        
                        SearchOptions(point1, normal, tex1);
                        SearchOptions(point3, normal, tex3);
                        SearchOptions(point4, normal, tex4);
                    }
                    else
                    {
                        normal = new Vector3(0, 0, 1);
                        SearchOptions(point1, normal, tex1);
                        SearchOptions(point3, normal, tex3);
                        SearchOptions(point2, normal, tex2);
                        
                        SearchOptions(point1, normal, tex1);
                        SearchOptions(point4, normal, tex4);
                        SearchOptions(point3, normal, tex3);
                    }

                    count += 6;
                    currX += stepX;
                }

                currZ += stepZ;
                currX = 0f;
            }

            return count;
        }

        /// <summary>
        /// Records a two-vertex LineList batch from point1 to point2 in the pen's colour, with zero
        /// normals. The check against 2 makes sure both vertices are covered before they are
        /// written.
        /// </summary>
        public void SearchOptions(Vector3 point1, Vector3 point2, IPen2D pen)
        {
            if (ec == null)
            {
                throw new InvalidOperationException();
            }

            var type = StubType.uriInstance;
            var drawMethod = PrimitiveTopology.LineList;

            var settings = new DomainLayout();

            if (((SolutionEditor)this).SearchOptions < 2)
            {
                GenerateAssembly();
                DeployToolbar();
            }

            var offset = ed;
            var count = 0;
            {
                SearchOptions(point1, Vector3.Zero, (uint)pen.ColorCode);
                count++;

                SearchOptions(point2, Vector3.Zero, (uint)pen.ColorCode);
                count++;
            }

            eg.Add(
                new DatabaseSet
                    {
                        ez = type,
                        uriInstance = offset,
                        windowCache = count,
                        fa = drawMethod,
                        fb = settings
                    });
        }

        /// <summary>
        /// Records the points as one TriangleList batch in a single colour. The topology consumes
        /// them in consecutive threes, one triangle each, and the count recorded equals
        /// points.Length.
        /// </summary>
        public void SearchOptions(Vector3[] points, uint colour)
        {
            if (ec == null)
            {
                throw new InvalidOperationException();
            }

            var type = StubType.uriInstance;
            var drawMethod = PrimitiveTopology.TriangleList;

            var settings = new DomainLayout();

            if (((SolutionEditor)this).SearchOptions < points.Length)
            {
                GenerateAssembly();
                DeployToolbar();
            }

            var offset = ed;
            var count = 0;

            foreach (var point in points)
            {
                SearchOptions(point, colour);
                count++;
            }

            eg.Add(
                new DatabaseSet
                    {
                        ez = type, 
                        uriInstance = offset, 
                        windowCache = count, 
                        fa = drawMethod, 
                        fb = settings
                    });
        }

        private Vector3 CalcSurfaceNormal(Vector3 point1, Vector3 point2, Vector3 point3)
        {
            var a = point2 - point1;
            var b = point3 - point1;
            a.Normalize();
            b.Normalize();

            return Vector3.Normalize(Vector3.Cross(b, a));
        }

        /// <summary>
        /// Approximates the normal at grid vertex (x, z) from height differences to its existing
        /// neighbours. Interior vertices end up with h[x-1] - h[x+1] on X, while border vertices
        /// use one side only. Example: heights 2, 3, 4 along X give X = -1 + -1 = -2, which scales
        /// to -0.1, so the result is (-0.1, 1, 0) normalized, about (-0.0995, 0.995, 0).
        /// </summary>
        private Vector3 CalcNormal(float[][] heights, int xCount, int zCount, int x, int z)
        {
            var normal = Vector3.UnitY;

            // Damps the slope terms against the unit upward component, so a given height change
            // tilts the normal less.
            var step = 0.05f;

            var pointOnSurface = heights[x][z];

            if (x > 0)
            {
                normal.X -= pointOnSurface - heights[x - 1][z];
            }

            if (x < xCount - 1)
            {
                normal.X += pointOnSurface - heights[x + 1][z];
            }

            if (z > 0)
            {
                normal.Z -= pointOnSurface - heights[x][z - 1];
            }

            if (z < zCount - 1)
            {
                normal.Z += pointOnSurface - heights[x][z + 1];
            }
         
            normal.X *= step;
            normal.Z *= step;
            normal.Normalize();

            return normal;
        }

        /// <summary>
        /// Colour provider that ignores cell and corner and always returns the one packed colour it
        /// was given.
        /// </summary>
        private class ConstantColourProvider : DirectoryDesigner
        {
            private uint colour;

            public ConstantColourProvider(uint colour)
            {
                this.colour = colour;
            }

            public uint ViewReference(int x, int z, bool nextX, bool nextZ)
            {
                return this.colour;
            }
        }

        private class CellColourProvider : DirectoryDesigner
        {
            private uint[][] colours;

            public CellColourProvider(uint[][] colours)
            {
                this.colours = colours;
            }

            public uint ViewReference(int x, int z, bool nextX, bool nextZ)
            {
                return this.colours[x][z];
            }
        }

        private class VertexColourProvider : DirectoryDesigner
        {
            private uint[][] colours;

            public VertexColourProvider(uint[][] colours)
            {
                this.colours = colours;
            }

            /// <summary>
            /// Turns a cell index plus corner flags into a grid-vertex index, e.g. cell (2, 3) with
            /// nextX set reads colours[3][3].
            /// </summary>
            public uint ViewReference(int x, int z, bool nextX, bool nextZ)
            {
                x = nextX ? x + 1 : x;
                z = nextZ ? z + 1 : z;

                return this.colours[x][z];
            }
        }

        /// <summary>
        /// Maps cell (x, z) and the wanted corner (nextX, nextZ) to a packed colour for that
        /// vertex.
        /// </summary>
        public interface DirectoryDesigner
        {
            uint ViewReference(int x, int z, bool nextX, bool nextZ);
        }
    }
}
