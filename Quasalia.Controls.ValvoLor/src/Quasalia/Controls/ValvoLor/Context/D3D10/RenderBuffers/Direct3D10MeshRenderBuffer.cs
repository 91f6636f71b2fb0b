/*
 * Fills the shared vertex buffer with 3D geometry: height-field grids as lit, coloured triangle
 * lists with optional vertical skirts, single lines, and caller-supplied triangles. Every draw
 * method checks that the vertex buffer stream exists and calls End then Begin when remaining
 * capacity is below what it will add. It then reads _currentVertexIndex as its start, appends
 * vertices, and records one PrimitiveInfo3D holding technique, topology, start, count and shader
 * constants. Grid samples come from values[i][j], with i running along X and j along Z, and a grid
 * always spans the fixed _fSizeX by _fSizeZ area whatever its sample count. Initialize must set
 * the input layout before any drawing.
 */
using System;
using Quasalia.Controls.SciChart.Rendering.Common;
using Quasalia.Controls.ValvoLor.Engine2D.Data;
using Quasalia.Controls.ValvoLor.Engine2D.Drawables;
using Quasalia.Controls.ValvoLor.Rendering;
using Quasalia.Controls.ValvoLor.Shaders;
using Quasalia.Controls.ValvoLor.Visuals.RenderableSeries;
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D10;
using SharpDX.DXGI;

namespace Quasalia.Controls.ValvoLor.Context.D3D10.RenderBuffers
{
    internal class Direct3D10MeshRenderBuffer : Direct3D10RenderContextBuffer, IMeshBuffer
    {
        /// <summary>
        /// World extent of a grid in X and Z; the samples are spread over it, so 11 samples along X
        /// give 10 cells of 10 units each.
        /// </summary>
        private float _fSizeX = 100.0f;
        private float _fSizeZ = 100.0f;

        public Direct3D10MeshRenderBuffer(int iMemoryREquired, Device device, Effect effect) :
            base(iMemoryREquired, device, effect)
        {
        }

        /// <summary>
        /// The layout offsets 0, 12 and 24 bytes (two 3-float vectors, then a 4-byte BGRA colour)
        /// must stay in step with GetVertexByteSize, which returns 28.
        /// </summary>
        public override void Initialize()
        {
            var technique = _effect.GetTechniqueByIndex(1);
            var pass = technique.GetPassByIndex(0);
            var shaderSignature = pass.Description.Signature;

            _inputLayout = new InputLayout(_device, shaderSignature, new[]
                {
                    new InputElement("POSITION", 0, Format.R32G32B32_Float, 0, 0),
                    new InputElement("NORMAL", 0, Format.R32G32B32_Float, Vector3.SizeInBytes, 0),
                    new InputElement("COLOR", 0, Format.B8G8R8A8_UNorm, Vector3.SizeInBytes+ Vector3.SizeInBytes, 0),
                });
        }

        public override int GetVertexByteSize()
        {
            return Vector3.SizeInBytes + Vector3.SizeInBytes + 4; // positions + normals + color
        }

        /// <summary>
        /// Renders with Render_SolidLitColor and zeroed custom parameters, so colours come only
        /// from the palette.
        /// </summary>
        public void DrawGradientCellsGrid(float[][] values, IGridPalette3D palette, int width, int height, bool bAddSkirt)
        {
            RenderingTechniqueIndex3D renderingTechniqueIndex = RenderingTechniqueIndex3D.Render_SolidLitColor;
            DrawCellsGrid(values, palette, width, height, renderingTechniqueIndex, bAddSkirt, Vector4.Zero, Vector4.Zero);
        }

        public void DrawSolidCellsGrid(float[][] values, IGridPalette3D palette, int width, int height, bool bAddSkirt)
        {
            RenderingTechniqueIndex3D renderingTechniqueIndex = RenderingTechniqueIndex3D.Render_SolidLitColor;
            DrawCellsGrid(values, palette, width, height, renderingTechniqueIndex, bAddSkirt, Vector4.Zero, Vector4.Zero);
        }

        /// <summary>
        /// The contour technique receives fMin and fMax in the X and Y of the custom parameters;
        /// contour grids never get a skirt.
        /// </summary>
        public void DrawSolidCellsGridContours(float[][] sampleHeights, IGridPalette3D palette, int width, int height, float fMin,
    float fMax)
        {
            RenderingTechniqueIndex3D renderingTechniqueIndex = RenderingTechniqueIndex3D.Render_Contours;

            Vector4 contourParams = new Vector4(fMin, fMax, 0, 0);

            DrawCellsGrid(sampleHeights, palette, width, height, renderingTechniqueIndex, false, contourParams, Vector4.Zero);
        }

        /// <summary>
        /// The uint colour is wrapped in a SolidColorGridPalette so the shared grid path can be
        /// used unchanged.
        /// </summary>
        public void DrawSolidColorCellsGrid(float[][] values, uint color, int width, int height, bool bAddSkirt)
        {
            RenderingTechniqueIndex3D renderingTechniqueIndex = RenderingTechniqueIndex3D.Render_SolidLitColor;
            SolidColorGridPalette palette = new SolidColorGridPalette(ColorUtil.FromUInt(color));

            DrawCellsGrid(values, palette, width, height, renderingTechniqueIndex, bAddSkirt, Vector4.Zero, Vector4.Zero);
        }

        /// <summary>
        /// Line thickness goes in CustomParameters.X, and CustomParameters2 is set to all ones.
        /// </summary>
        public void DrawWireframeCellsGrid(float[][] values, IGridPalette3D palette, float fThickness, int width, int height, bool bAddSkirt)
        {
            RenderingTechniqueIndex3D techIndex = RenderingTechniqueIndex3D.Render_InternalWireFrame;
            Vector4 customParams = new Vector4(fThickness, 0, 0, 0);
            Vector4 customParams2 = new Vector4(1, 1, 1, 1);
            DrawCellsGrid(values, palette, width, height, techIndex, bAddSkirt, customParams, customParams2);
        }

        /// <summary>
        /// Needs width and height of at least 2 and a values array with at least width rows of
        /// height entries each; the palette is indexed with the same (i, j) pairs.
        /// </summary>
        private void DrawCellsGrid(float[][] values, IGridPalette3D palette, int width, int height, RenderingTechniqueIndex3D renderingTechniqueIndex, bool bAddSkirt, 
            Vector4 customParams, Vector4 customParams2)
        {
            // Example: width 3 and height 4 give 2·3·6 = 36 grid vertices; a skirt adds 2·6·2 = 24
            // and 3·6·2 = 36, for 96 in all, matching what the loops and GenerateGridSkirts
            // append.
            int totalVertCount = (width - 1) * (height - 1) * 6; // 6 vertex per quad
            if (bAddSkirt)
            {
                totalVertCount += (width - 1) * 6 * 2; // a skirt - 2 triangles per quad (x = 0, x = max)
                totalVertCount += (height - 1) * 6 * 2; // a skirt - 2 triangles per quad (z = 0, z = max)
            }


            if (_vertexBufferStream == null)
            {
                throw new InvalidOperationException();
            }

            

            PrimitiveTopology primitiveTopology = PrimitiveTopology.TriangleList;

            DrawingConstantsForShaders3D drawingVisualParams =
                new DrawingConstantsForShaders3D
                    {
                        CustomParameters = customParams,
                        CustomParameters2 = customParams2
                    };


            // we need to flush state
            if (VertexCountRemainingInBuffer < totalVertCount)
            {
                // Capacity is checked for grid and skirt together before any vertex is written, so
                // the check covers every vertex this call will add.
                End();
                Begin();
            }

            int startVertexGrid = _currentVertexIndex;
            int actualAddedVertexCount = 0;

            Vector3 p1 = new Vector3();
            Vector3 p2 = new Vector3();
            Vector3 p3 = new Vector3();
            Vector3 p4 = new Vector3();

            Vector3 n1 = new Vector3();
            Vector3 n2 = new Vector3();
            Vector3 n3 = new Vector3();
            Vector3 n4 = new Vector3();

            uint c1 = 0;
            uint c2 = 0;
            uint c3 = 0;
            uint c4 = 0;
             
            // Cell size in world units; width 11 gives 100 / 10 = 10.
            float sizeX = _fSizeX / (width - 1);
            float sizeZ = _fSizeZ / (height - 1);

            float x = 0.0f;
            float z = 0.0f;


            Vector3 defaultNormal = new Vector3(0f, 1f, 0f);

            // With InterpolationMode None the offset is 1 and each corner takes its own sample's
            // colour; any other mode leaves it 0, so all four corners take palette[i, j] and the
            // cell is one flat colour.
            int horInterpolationOffset = 0;
            if (palette.InterpolationMode == GradientInterpolationMode.None)
                horInterpolationOffset = 1;

            // x steps one cell per column and returns to 0 at each new row, while z advances one
            // cell per row.
            for (int j = 0; j < height - 1; j++)
            {
                for (int i = 0; i < width - 1; i++)
                {
                    // Corners: p1 at (x, z), p2 at (x+size, z), p3 at (x+size, z+size), p4 at (x,
                    // z+size), each with its sample value as Y.
                    p1.X = x;
                    p1.Y = values[i][j];
                    p1.Z = z;
                    // Normals are computed per sample, so cells meeting at a corner share the same
                    // normal there and shading stays continuous.
                    n1 = CalculateNormal(values, width, height, i, j);
                    c1 = palette[i, j];

                    p2.X = x + sizeX;
                    p2.Y = (values[i + 1][j]);
                    p2.Z = z;
                    n2 = CalculateNormal(values, width, height, i + 1, j);
                    c2 = palette[i + horInterpolationOffset, j];

                    p3.X = x + sizeX;
                    p3.Y = values[i + 1][j + 1];

                    p3.Z = z + sizeZ;

                    n3 = CalculateNormal(values, width, height, i + 1, j + 1);
                    c3 = palette[i + horInterpolationOffset, j + horInterpolationOffset];

                    p4.X = x;
                    p4.Y = values[i][j + 1];
                    p4.Z = z + sizeZ;
                    n4 = CalculateNormal(values, width, height, i, j + 1);
                    c4 = palette[i, j + horInterpolationOffset];

                    // triangle1
                    AddColoredLitVertex(p1, n1, c1);

                    // add point2
                    AddColoredLitVertex(p2, n2, c2);

                    // The cell is split along the p1–p3 diagonal into (p1, p2, p3) and (p3, p4,
                    // p1).
                    AddColoredLitVertex(p3, n3, c3);

                    Vector3 normal0 = TriangleNormal(p1, p3, p4);

                    // triangle2

                    AddColoredLitVertex(p3, n3, c3);

                    AddColoredLitVertex(p4, n4, c4);

                    AddColoredLitVertex(p1, n1, c1);

                    actualAddedVertexCount += 6;

                    x += sizeX;
                }

                z += sizeZ;
                x = 0.0f;
            }

            if (bAddSkirt)
            {
                // Skirt vertices follow the grid directly, so the single primitive below covers
                // both, with its count taken from the returned total.
                actualAddedVertexCount += GenerateGridSkirts(values, palette, width, height);
            }


            _primitives3D.Add(new PrimitiveInfo3D
                {
                    RenderingTechniqueIndex = renderingTechniqueIndex,
                    StartVertex = startVertexGrid,
                    VertexCount = actualAddedVertexCount,
                    PrimitiveType = primitiveTopology,
                    DrawingConstantsForShaders = drawingVisualParams
                });
        }

        /// <summary>
        /// Builds vertical walls that drop each border edge of the grid down to Y = 0, two
        /// triangles per border segment with a flat, axis-aligned normal, and returns how many
        /// vertices it added. The first pass walks the X = 0 and X = max edges along Z; the second
        /// walks the Z = 0 and Z = max edges along X.
        /// </summary>
        private int GenerateGridSkirts(float[][] values, IGridPalette3D palette, int width, int height)
        {
            int actualAdded = 0;

            Vector3 p1 = new Vector3();
            Vector3 p2 = new Vector3();
            Vector3 p3 = new Vector3();
            Vector3 p4 = new Vector3();

            uint c1 = 0;
            uint c2 = 0;
            uint c3 = 0;
            uint c4 = 0;


            // sizeX is the full extent, so after the i = 0 wall x jumps straight to the far edge
            // for i = width - 1.
            float sizeX = _fSizeX;
            float sizeZ = _fSizeZ / (height - 1);

            float x = 0.0f;
            float z = 0.0f;

            int horInterpolationOffset = 0;
            if (palette.InterpolationMode == GradientInterpolationMode.None)
                horInterpolationOffset = 1;

            Vector3 adjacentNormal = new Vector3(0f, 1f, 0f);

            for (int j = 0; j < height - 1; j++)
            {
                // Stepping by width - 1 visits only the two border columns: width 5 gives i = 0
                // and 4, then 8 ends the loop.
                for (int i = 0; i < width; i += (width - 1))
                {
                    // p1 and p4 are the top of the wall at the sample heights, p2 and p3 lie below
                    // them at Y = 0, and each bottom corner reuses the colour of the top corner
                    // above it.
                    p1.X = x;
                    p1.Y = values[i][j];
                    p1.Z = z;
                    c1 = palette[i, j];

                    p2.X = x;
                    p2.Y = 0.0f;
                    p2.Z = z;
                    c2 = palette[i, j];

                    p3.X = x;
                    p3.Y = 0.0f;

                    p3.Z = z + sizeZ;

                    c3 = palette[i, j + horInterpolationOffset];

                    p4.X = x;
                    p4.Y = values[i][j + 1];
                    p4.Z = z + sizeZ;
                    c4 = palette[i, j + horInterpolationOffset];

                    // The two walls face opposite ways, -X here and +X in the other branch, and
                    // their vertex orders are reversed relative to each other to match.
                    if (i == 0)
                    {
                        adjacentNormal = new Vector3(-1.0f, 0.0f, 0.0f);
                        // triangle1
                        AddColoredLitVertex(p3, adjacentNormal, c3);
                        // add point2
                        AddColoredLitVertex(p2, adjacentNormal, c2);
                        AddColoredLitVertex(p1, adjacentNormal, c1);
                        // triangle2
                        AddColoredLitVertex(p1, adjacentNormal, c1);
                        AddColoredLitVertex(p4, adjacentNormal, c4);
                        AddColoredLitVertex(p3, adjacentNormal, c3);
                    }
                    else
                    {
                        adjacentNormal = new Vector3(1.0f, 0.0f, 0.0f);

                        // triangle1
                        AddColoredLitVertex(p1, adjacentNormal, c1);
                        // add point2
                        AddColoredLitVertex(p2, adjacentNormal, c2);
                        AddColoredLitVertex(p3, adjacentNormal, c3);
                        // triangle2
                        AddColoredLitVertex(p3, adjacentNormal, c3);
                        AddColoredLitVertex(p4, adjacentNormal, c4);
                        AddColoredLitVertex(p1, adjacentNormal, c1);
                       
                    }

                    actualAdded += 6;

                    x += sizeX;
                }

                z += sizeZ;
                x = 0.0f;
            }

            x = 0.0f;
            z = 0.0f;

            // Second pass mirrors the first with the axes swapped: cells of regular X size, and z
            // jumping straight from 0 to the far edge.
            sizeX = _fSizeX / (width - 1);
            sizeZ = _fSizeZ;

            // Visits only j = 0 and j = height - 1.
            for (int j = 0; j < height; j += (height - 1))
            {
                for (int i = 0; i < width - 1; i++)
                {
                    p1.X = x;
                    p1.Y = values[i][j];
                    p1.Z = z;
                    c1 = palette[i, j];

                    p2.X = x;
                    p2.Y = 0.0f;
                    p2.Z = z;
                    c2 = palette[i, j];

                    p3.X = x + sizeX;
                    p3.Y = 0.0f;
                    p3.Z = z;
                    c3 = palette[i + horInterpolationOffset, j];

                    p4.X = x + sizeX;
                    p4.Y = values[i + 1][j];
                    p4.Z = z;
                    c4 = palette[i + horInterpolationOffset, j];

                    // -Z for the j = 0 wall and +Z for the far wall, again with opposite vertex
                    // orders.
                    if (j == 0)
                    {
                        // triangle1
                        adjacentNormal = new Vector3(0f, 0f, -1f);
                        AddColoredLitVertex(p1, adjacentNormal, c1);
                        // add point2
                        AddColoredLitVertex(p2, adjacentNormal, c2);
                        AddColoredLitVertex(p3, adjacentNormal, c3);
                        // triangle2
                        AddColoredLitVertex(p3, adjacentNormal, c3);
                        AddColoredLitVertex(p4, adjacentNormal, c4);
                        AddColoredLitVertex(p1, adjacentNormal, c1);
                    }
                    else
                    {
                        adjacentNormal = new Vector3(0f, 0f, 1f);
                        // triangle1
                        AddColoredLitVertex(p3, adjacentNormal, c3);
                        // add point2
                        AddColoredLitVertex(p2, adjacentNormal, c2);
                        AddColoredLitVertex(p1, adjacentNormal, c1);
                        // triangle2
                        AddColoredLitVertex(p1, adjacentNormal, c1);
                        AddColoredLitVertex(p4, adjacentNormal, c4);
                        AddColoredLitVertex(p3, adjacentNormal, c3);
                    }

                    actualAdded += 6;

                    x += sizeX;
                }

                z += sizeZ;
                x = 0.0f;
            }


            return (actualAdded);
        }


        /// <summary>
        /// Adds two vertices with a zero normal in the pen's ColorCode and records them as their
        /// own line-list primitive; unlike ellipses, consecutive lines are never merged.
        /// </summary>
        public void DrawLine(Vector3 startPosition, Vector3 endPosition, IPen2D pen)
        {
            if (_vertexBufferStream == null)
            {
                throw new InvalidOperationException();
            }

            RenderingTechniqueIndex3D renderingTechniqueIndex = RenderingTechniqueIndex3D.Render_SolidColor;
            PrimitiveTopology primitiveTopology = PrimitiveTopology.LineList;
            DrawingConstantsForShaders3D drawingVisualParams = new DrawingConstantsForShaders3D();

            // we need to flush state
            if (VertexCountRemainingInBuffer < 2)
            {
                End();
                Begin();
            }

            int startVertex = _currentVertexIndex;
            int actualAdded = 0;

            uint color = (uint) pen.ColorCode;

            AddColoredLitVertex(startPosition, Vector3.Zero, color);
            actualAdded++;

            AddColoredLitVertex(endPosition, Vector3.Zero, color);
            actualAdded++;


            _primitives3D.Add(new PrimitiveInfo3D
                {
                    RenderingTechniqueIndex = renderingTechniqueIndex,
                    StartVertex = startVertex,
                    VertexCount = actualAdded,
                    PrimitiveType = primitiveTopology,
                    DrawingConstantsForShaders = drawingVisualParams
                });
        }

        /// <summary>
        /// Appends verts in order as a triangle list, so every three consecutive entries form one
        /// triangle, all in one colour.
        /// </summary>
        public void DrawVertices(Vector3[] verts, uint color)
        {
            if (_vertexBufferStream == null)
            {
                throw new InvalidOperationException();
            }

            RenderingTechniqueIndex3D renderingTechniqueIndex = RenderingTechniqueIndex3D.Render_SolidColor;
            PrimitiveTopology primitiveTopology = PrimitiveTopology.TriangleList;
            DrawingConstantsForShaders3D drawingVisualParams = new DrawingConstantsForShaders3D();

            // we need to flush state
            if (VertexCountRemainingInBuffer < verts.Length)
            {
                End();
                Begin();
            }

            int startVertex = _currentVertexIndex;
            int actualAdded = 0;

            foreach (Vector3 vert in verts)
            {
                AddColoredVertex(vert, color);
                actualAdded++;
            }


            _primitives3D.Add(new PrimitiveInfo3D
                {
                    RenderingTechniqueIndex = renderingTechniqueIndex,
                    StartVertex = startVertex,
                    VertexCount = actualAdded,
                    PrimitiveType = primitiveTopology,
                    DrawingConstantsForShaders = drawingVisualParams
                });
        }

        /// <summary>
        /// Both edges from A are normalized before the cross product, which changes only its
        /// length, and the result is normalized again; the operand order AC × AB decides which side
        /// the normal points to.
        /// </summary>
        private Vector3 TriangleNormal(Vector3 _pointA, Vector3 _pointB, Vector3 _pointC)
        {
            Vector3 vAB = _pointB - _pointA;
            Vector3 vAC = _pointC - _pointA;

            vAB.Normalize();
            vAC.Normalize();

            Vector3 vNORMAL = Vector3.Cross(vAC, vAB);
            vNORMAL.Normalize();

            return vNORMAL;
        }


        /// <summary>
        /// Estimates a smooth normal at sample (i, j) from height differences to its four
        /// neighbours, leaving out any neighbour beyond the border. The X term works out to left
        /// minus right and the Z term to lower-j minus higher-j, both scaled by 0.05 before
        /// normalizing against the starting Y of 1. Example: left 2, right 4 and flat in Z give X =
        /// -2, scaled to -0.1, and (-0.1, 1, 0) normalizes to about (-0.0995, 0.995, 0).
        /// </summary>
        private Vector3 CalculateNormal(float[][] values, int width, int height, int i, int j)
        {
            Vector3 averageNormal = Vector3.UnitY;

            float offsetScale = 0.05f;
            float cur = values[i][j];
            if (i > 0)
            {
                averageNormal.X -= cur - values[i - 1][j];
            }

            // right
            if (i < width - 1)
            {
                averageNormal.X += cur - values[i + 1][j];
            }

            // bottom
            if (j > 0)
            {
                averageNormal.Z -= cur - values[i][j - 1];
            }

            // top
            if (j < height - 1)
            {
                averageNormal.Z += cur - values[i][j + 1];
            }

            // Without this scale a height difference of 2 would give (-2, 1, 0), tilting the
            // normal more than 60 degrees instead of under 6.
            averageNormal.X *= offsetScale;
            averageNormal.Z *= offsetScale;

            averageNormal.Normalize();

            return averageNormal;
        }
    }
}
