/*
 * Turns height grids into coloured 3D triangle meshes with per-vertex normals, and also queues
 * single line segments and raw triangle lists. The public overloads pick a colour source (a
 * StoreTable implementation), a SelectionResolver value and effect parameters. They then hand off
 * to one private builder, which writes two triangles per grid cell over a fixed 100 by 100
 * footprint in X and Z, optionally adds walls down to Y = 0, and appends a FunctionSerializer
 * entry to el. Each builder compares the base's capacity with its vertex count before reading ei.
 */
using System;
using Quasalia.Controls.SciChart.Rendering.Common;
using SharpDX;
using SharpDX.D3DCompiler;
using SharpDX.Direct3D;
using SharpDX.Direct3D10;
using SharpDX.DXGI;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal class TextFileList : ActivatorManager
    {
        /// <summary>
        /// This is the total extent of every mesh along X; column spacing is this value divided by
        /// the column count minus one.
        /// </summary>
        private float firstFont = 100f;
        /// <summary>
        /// This is the total extent along Z; row spacing is this value divided by the row count
        /// minus one.
        /// </summary>
        private float currentValues = 100f;

        public TextFileList(int firstFont, SharpDX.Direct3D10.Device currentValues, Effect currentId): base(firstFont, currentValues, currentId) { }

        public override void CopyBuilder()
        {
            var technique = en.GetTechniqueByIndex(1);
            var pass = technique.GetPassByIndex(0);
            ShaderBytecode inputSignature;
            inputSignature = pass.Description.Signature;

            // Offsets 0, 12 and 24 lay out a 28-byte vertex, which must stay equal to the stride
            // JoinControl returns; the signature comes from pass 0 of technique 1.
            eq = new InputLayout(ef, (byte[])inputSignature, new[] {
                new InputElement("POSITION", 0, Format.R32G32B32_Float, 0, 0),
                new InputElement("NORMAL", 0, Format.R32G32B32_Float, 12, 0),
                new InputElement("COLOR" , 0, Format.B8G8R8A8_UNorm, 24, 0)
            });
        }

        public override int JoinControl()
        {return Vector3.SizeInBytes + Vector3.SizeInBytes + 4;}

        /// <summary>
        /// Colours each vertex individually: ReferenceService reads currentValues at the corner the
        /// vertex sits on, so the colour array must be as large as the height grid. currentId is
        /// the column count, containerInstance the row count, and lineList asks for side walls.
        /// </summary>
        public void BuildMenuItem(float[][] firstFont, uint[][] currentValues, int currentId, int containerInstance, bool lineList)
        {
            var lastNames = SelectionResolver.currentValues;
            var serializerLoader = new ReferenceService(currentValues);

            BuildMenuItem(firstFont, serializerLoader, currentId, containerInstance, lastNames, lineList, Vector4.Zero, Vector4.Zero);
        }

        /// <summary>
        /// Works like the per-vertex overload but uses SolutionStream, which ignores the corner
        /// flags, so both triangles of a cell take one colour from currentValues[column][row].
        /// </summary>
        public void ShowOptions(float[][] firstFont, uint[][] currentValues, int currentId, int containerInstance, bool lineList)
        {
            var lastNames = SelectionResolver.currentValues;
            var serializerLoader = new SolutionStream(currentValues);

            BuildMenuItem(firstFont, serializerLoader, currentId, containerInstance, lastNames, lineList, Vector4.Zero, Vector4.Zero);
        }

        /// <summary>
        /// Draws the whole mesh in one packed colour through AspectTable.
        /// </summary>
        public void BuildMenuItem(float[][] firstFont, uint currentValues, int currentId, int containerInstance, bool lineList)
        {
            var lastNames = SelectionResolver.currentValues;
            var serializerLoader = new AspectTable(currentValues);

            BuildMenuItem(firstFont, serializerLoader, currentId, containerInstance, lastNames, lineList, Vector4.Zero, Vector4.Zero);
        }

        /// <summary>
        /// Every vertex colour is set to uint.MaxValue, and the chosen colour is passed as
        /// CustomParameters2 with each channel scaled to 0..1, so R = 51 becomes 0.2.
        /// containerInstance and lineList are the column and row counts, parentQuery asks for
        /// walls, and currentId goes into CustomParameters.X.
        /// </summary>
        public void BuildMenuItem(float[][] firstFont, System.Windows.Media.Color currentValues, float currentId, int containerInstance, int lineList, bool parentQuery)
        {
            var format = SelectionResolver.currentId;
            var serializerLoader = new AspectTable(uint.MaxValue);

            var norm = new Vector4(currentId, 0, 0, 0);
            var col = new Vector4(currentValues.R / 255f, currentValues.G / 255f, currentValues.B / 255f, currentValues.A / 255f);

            BuildMenuItem(firstFont, serializerLoader, containerInstance, lineList, format, parentQuery, norm, col);
        }

        /// <summary>
        /// Heights are indexed firstFont[column][row]. Cell (j, i) becomes a quad with corners
        /// (j,i), (j+1,i), (j+1,i+1) and (j,i+1), drawn as triangles (0,1,2) and (0,2,3). Both
        /// counts should be at least 2, because the spacing divides by count minus one.
        /// </summary>
        private void BuildMenuItem(float[][] firstFont, StoreTable currentValues, int currentId, int containerInstance, SelectionResolver lineList, bool parentQuery, Vector4 lastNames, Vector4 logCount)
        {
            // This is the expected vertex count for the capacity check: six per cell, plus twelve
            // per column gap and twelve per row gap for the walls. With 3 columns and 4 rows, the
            // top takes 2*3*6 = 36 and the walls take 2*12 + 3*12 = 60, so 96 in all.
            var num = (currentId - 1) * (containerInstance - 1) * 6;
            if (parentQuery)
            {
                num += (currentId - 1) * 6 * 2;
                num += (containerInstance - 1) * 6 * 2;
            }
            // Without eh the call throws before anything is resized or queued.
            if (eh == null) throw new InvalidOperationException();
            var primitiveTopology = PrimitiveTopology.TriangleList;
            var technique = new DatabaseStack {
                CustomParameters = lastNames,
                CustomParameters2 = logCount
            };
            // When the base's capacity is below the vertex count, ResolveImage and ResolveGroup
            // run before any vertex is written.
            if (((ActivatorManager)this).BuildMenuItem < num)
            {
                ResolveImage();
                ResolveGroup();
            }
            // ei is captured after the resize step and before the first vertex write, and goes
            // into the queued entry.
            var attributes = ei;
            var num2 = 0;
            var pos0 = default(Vector3);
            var pos2 = default(Vector3);
            var pos1 = default(Vector3);
            var pos3 = default(Vector3);
            var pos00 = default(Vector3);
            var pos20 = default(Vector3);
            var pos11 = default(Vector3);
            var pos31 = default(Vector3);
            var uiColor0 = 0u;
            var uiColor = 0u;
            var uiColor2 = 0u;
            var uiColor3 = 0u;
            // Grid spacing example: with 5 columns, num3 = 100 / 4 = 25, so column j sits at X =
            // 25 * j.
            var num3 = this.firstFont / (currentId - 1);
            var num4 = this.currentValues / (containerInstance - 1);
            var num5 = 0f;
            var num6 = 0f;
            int i, j;
            for (i = 0; i < containerInstance - 1; i++)
            {
                for (j = 0; j < currentId - 1; j++)
                {
                    pos0.X = num5;
                    pos0.Y = firstFont[j][i];
                    pos0.Z = num6;
                    // Each corner takes its normal from the neighbouring heights, not from the
                    // triangle, so a vertex shared by several cells gets the same normal in each.
                    pos00 = BuildMenuItem(firstFont, currentId, containerInstance, j, i);
                    // The flags say whether this corner is one column right and/or one row further
                    // than cell (j, i); ReferenceService uses them to pick the corner's own
                    // colour.
                    uiColor0 = currentValues.CopyBuilder(j, i, false, false);
                    pos1.X = num5 + num3;
                    pos1.Y = firstFont[j + 1][i];
                    pos1.Z = num6;
                    pos11 = BuildMenuItem(firstFont, currentId, containerInstance, j + 1, i);
                    uiColor = currentValues.CopyBuilder(j, i, true, false);
                    pos2.X = num5 + num3;
                    pos2.Y = firstFont[j + 1][i + 1];
                    pos2.Z = num6 + num4;
                    pos20 = BuildMenuItem(firstFont, currentId, containerInstance, j + 1, i + 1);
                    uiColor2 = currentValues.CopyBuilder(j, i, true, true);
                    pos3.X = num5;
                    pos3.Y = firstFont[j][i + 1];
                    pos3.Z = num6 + num4;
                    pos31 = BuildMenuItem(firstFont, currentId, containerInstance, j, i + 1);
                    uiColor3 = currentValues.CopyBuilder(j, i, false, true);
                    // Writes triangles pos0-pos1-pos2 and pos0-pos2-pos3; reordering these calls
                    // changes the triangles' winding.
                    BuildMenuItem(pos0, pos00, uiColor0);
                    BuildMenuItem(pos1, pos11, uiColor);
                    BuildMenuItem(pos2, pos20, uiColor2);
                    BuildMenuItem(pos0, pos00, uiColor0);
                    BuildMenuItem(pos2, pos20, uiColor2);
                    BuildMenuItem(pos3, pos31, uiColor3);
                    num2 += 6;
                    num5 += num3;
                }
                num6 += num4;
                num5 = 0f;
            }
            // The walls add their own vertex count, so the queued entry covers both the top and
            // the sides.
            if (parentQuery)
            {
                num2 += BuildMenuItem(firstFont, currentValues, currentId, containerInstance);
            }
            // Queues one batch holding the resolver, the start captured from ei, the number of
            // vertices written, the triangle-list topology and the custom parameters.
            el.Add(new FunctionSerializer
            {
                ff = lineList,
                firstFont = attributes,
                currentValues = num2,
                fg = primitiveTopology,
                fh = technique
            });
        }

        /// <summary>
        /// Builds vertical walls from the grid's edge heights down to Y = 0 and returns how many
        /// vertices it wrote. The first pass covers the X = 0 and X = 100 edges, the second the Z =
        /// 0 and Z = 100 edges. Every quad is two triangles sharing one flat normal per wall.
        /// </summary>
        private int BuildMenuItem(float[][] firstFont, StoreTable currentValues, int currentId, int containerInstance)
        {
            var num = 0;
            var pos0 = default(Vector3);
            var pos1 = default(Vector3);
            var pos2 = default(Vector3);
            var pos3 = default(Vector3);
            var uiColor0 = 0u;
            var uiColor = 0u;
            var uiColor2 = 0u;
            var uiColor3 = 0u;
            var num2 = this.firstFont;
            var num3 = this.currentValues / (containerInstance - 1);
            var num4 = 0f;
            var num5 = 0f;
            var norm = new Vector3(0f, 1f, 0f);
            for (var i = 0; i < containerInstance - 1; i++)
            {
                // j only takes 0 and currentId - 1: with 4 columns it visits 0 and then 3. num4
                // advances by the full 100, so the second wall sits at X = 100.
                for (var j = 0; j < currentId; j += currentId - 1)
                {
                    // Colour cells only go up to count minus two, so the far wall reads the last
                    // cell with the next-column flag set. For 4 columns, j = 3 reads cell 2 with
                    // the flag, which ReferenceService maps back to column 3.
                    var cj = j > 0 ? j - 1 : j;
                    pos0.X = num4;
                    pos0.Y = firstFont[j][i];
                    pos0.Z = num5;
                    uiColor0 = currentValues.CopyBuilder(cj, i, j > 0, false);
                    pos1.X = num4;
                    pos1.Y = 0f;
                    pos1.Z = num5;
                    uiColor = currentValues.CopyBuilder(cj, i, j > 0, false);
                    pos2.X = num4;
                    pos2.Y = 0f;
                    pos2.Z = num5 + num3;
                    uiColor2 = currentValues.CopyBuilder(cj, i, j > 0, true);
                    pos3.X = num4;
                    pos3.Y = firstFont[j][i + 1];
                    pos3.Z = num5 + num3;
                    uiColor3 = currentValues.CopyBuilder(cj, i, j > 0, true);
                    // The X = 0 wall uses normal -X and the X = 100 wall uses +X, each pointing
                    // away from the mesh; the two walls list their corners in mirrored order.
                    if (j == 0)
                    {
                        norm = new Vector3(-1f, 0f, 0f);
                        BuildMenuItem(pos0, norm, uiColor0);
                        BuildMenuItem(pos2, norm, uiColor2);
                        BuildMenuItem(pos1, norm, uiColor);
                        BuildMenuItem(pos0, norm, uiColor0);
                        BuildMenuItem(pos3, norm, uiColor3);
                        BuildMenuItem(pos2, norm, uiColor2);
                    }
                    else
                    {
                        norm = new Vector3(1f, 0f, 0f);
                        BuildMenuItem(pos0, norm, uiColor0);
                        BuildMenuItem(pos1, norm, uiColor);
                        BuildMenuItem(pos2, norm, uiColor2);
                        BuildMenuItem(pos0, norm, uiColor0);
                        BuildMenuItem(pos2, norm, uiColor2);
                        BuildMenuItem(pos3, norm, uiColor3);
                    }
                    num += 6;
                    num4 += num2;
                }
                num5 += num3;
                num4 = 0f;
            }
            num4 = 0f;
            num5 = 0f;
            // The second pass swaps roles: X now steps by the column spacing, and Z jumps the full
            // 100 between the near and far walls.
            num2 = this.firstFont / (currentId - 1);
            num3 = this.currentValues;
            // k only visits row 0 and the last row; ck and the row flag pick the edge colour the
            // same way cj does above.
            for (var k = 0; k < containerInstance; k += containerInstance - 1)
            {
                var ck = k > 0 ? k - 1 : k;
                for (var l = 0; l < currentId - 1; l++)
                {
                    pos0.X = num4;
                    pos0.Y = firstFont[l][k];
                    pos0.Z = num5;
                    uiColor0 = currentValues.CopyBuilder(l, ck, false, k > 0);
                    pos1.X = num4;
                    pos1.Y = 0f;
                    pos1.Z = num5;
                    uiColor = currentValues.CopyBuilder(l, ck, false, k > 0);
                    pos2.X = num4 + num2;
                    pos2.Y = 0f;
                    pos2.Z = num5;
                    var uiColor5 = currentValues.CopyBuilder(l, ck, true, k > 0);
                    pos3.X = num4 + num2;
                    pos3.Y = firstFont[l + 1][k];
                    pos3.Z = num5;
                    uiColor3 = currentValues.CopyBuilder(l, ck, true, k > 0);
                    // The row 0 wall faces -Z and the last-row wall faces +Z, again with mirrored
                    // corner order.
                    if (k == 0)
                    {
                        norm = new Vector3(0f, 0f, -1f);
                        BuildMenuItem(pos0, norm, uiColor0);
                        BuildMenuItem(pos1, norm, uiColor);
                        BuildMenuItem(pos2, norm, uiColor5);
                        BuildMenuItem(pos0, norm, uiColor0);
                        BuildMenuItem(pos2, norm, uiColor5);
                        BuildMenuItem(pos3, norm, uiColor3);
                    }
                    else
                    {
                        norm = new Vector3(0f, 0f, 1f);
                        BuildMenuItem(pos0, norm, uiColor0);
                        BuildMenuItem(pos2, norm, uiColor5);
                        BuildMenuItem(pos1, norm, uiColor);
                        BuildMenuItem(pos0, norm, uiColor0);
                        BuildMenuItem(pos3, norm, uiColor3);
                        BuildMenuItem(pos2, norm, uiColor5);
                    }
                    num += 6;
                    num4 += num2;
                }
                num5 += num3;
                num4 = 0f;
            }
            return num;
        }

        /// <summary>
        /// Queues one segment between two points as a two-vertex line list. Both vertices have a
        /// zero normal and take the pen's ColorCode as their colour. The batch uses
        /// SelectionResolver.firstFont and default effect parameters.
        /// </summary>
        public void BuildMenuItem(Vector3 firstFont, Vector3 currentValues, IPen2D currentId)
        {
            if (eh == null) throw new InvalidOperationException();
            
            var lastNames = SelectionResolver.firstFont;
            
            var topology = PrimitiveTopology.LineList;
            var indicesExtractor = default(DatabaseStack);
            if (((ActivatorManager)this).BuildMenuItem < 2)
            {
                ResolveImage();
                ResolveGroup();
            }
            
            var attributes = ei;
            var num2 = 0;
            var colorCode = (uint)currentId.ColorCode;

            BuildMenuItem(firstFont, Vector3.Zero, colorCode);
            num2++;

            BuildMenuItem(currentValues, Vector3.Zero, colorCode);
            num2++;

            el.Add(new FunctionSerializer
            {
                ff = lastNames,
                firstFont = attributes,
                currentValues = num2,
                fg = topology,
                fh = indicesExtractor
            });
        }

        /// <summary>
        /// Writes the points in order with one colour and queues them as a triangle list, so every
        /// three consecutive points form a triangle. An empty array still queues a zero-count
        /// entry.
        /// </summary>
        public void BuildMenuItem(Vector3[] firstFont, uint currentValues)
        {
            if (eh == null) throw new InvalidOperationException();

            var lastNames = SelectionResolver.firstFont;

            var topology = PrimitiveTopology.TriangleList;
            var references = default(DatabaseStack);
            if (((ActivatorManager)this).BuildMenuItem < firstFont.Length)
            {
                ResolveImage();
                ResolveGroup();
            }

            var attributes = ei;
            var num2 = 0;

            foreach (var currentId in firstFont)
            {
                BuildMenuItem(currentId, currentValues);
                num2++;
            }

            el.Add(new FunctionSerializer {
                ff = lastNames,
                firstFont = attributes,
                currentValues = num2,
                fg = topology,
                fh = references
            });
        }

        /// <summary>
        /// Face normal of the triangle, taken from the cross product of the edge to the third point
        /// with the edge to the second; swapping the last two arguments reverses its direction.
        /// </summary>
        private Vector3 BuildMenuItem(Vector3 firstFont, Vector3 currentValues, Vector3 currentId)
        {
            var val = currentValues - firstFont;
            var val2 = currentId - firstFont;
            val.Normalize();
            val2.Normalize();
            var color = Vector3.Cross(val2, val);
            return Vector3.Normalize(color);
        }

        /// <summary>
        /// Estimates the normal at column containerInstance, row lineList of a grid with
        /// currentValues columns and currentId rows. Starting from straight up, X becomes the left
        /// height minus the right height and Z the previous row minus the next row. At the edges it
        /// uses only the neighbours that exist.
        /// </summary>
        private Vector3 BuildMenuItem(float[][] firstFont, int currentValues, int currentId, int containerInstance, int lineList)
        {
            var norm = Vector3.UnitY;
            var num = 0.05f;
            var num2 = firstFont[containerInstance][lineList];
            if (containerInstance > 0) norm.X -= num2 - firstFont[containerInstance - 1][lineList];
            if (containerInstance < currentValues - 1) norm.X += num2 - firstFont[containerInstance + 1][lineList];
            if (lineList > 0) norm.Z -= num2 - firstFont[containerInstance][lineList - 1];
            if (lineList < currentId - 1) norm.Z += num2 - firstFont[containerInstance][lineList + 1];
            // Slopes are damped by 0.05 before normalizing: left 2 and right 4 give X = -2, scaled
            // to -0.1, so the normal is about (-0.0995, 0.995, 0) and leans away from the higher
            // side.
            norm.X *= num;
            norm.Z *= num;
            norm.Normalize();
            return norm;
        }

        /// <summary>
        /// Colour source for grid vertices: given a cell (column, row) and whether the vertex is
        /// one column and/or one row beyond it, it returns a packed colour.
        /// </summary>
        public interface StoreTable
        {
            uint CopyBuilder(int firstFont, int currentValues, bool currentId, bool containerInstance);
        }

        /// <summary>
        /// Returns the same colour for every vertex, whatever the cell or flags.
        /// </summary>
        private class AspectTable : StoreTable
        {
            private readonly uint firstFont;
            public AspectTable(uint firstFont)
            {
                this.firstFont = firstFont;
            }

            public uint CopyBuilder(int firstFont, int currentValues, bool currentId, bool containerInstance)
            {
                return this.firstFont;
            }
        }

        /// <summary>
        /// Gives one colour per cell and ignores the corner flags, so the array needs at least
        /// (columns - 1) by (rows - 1) entries.
        /// </summary>
        private class SolutionStream : StoreTable
        {
            private readonly uint[][] firstFont;
            public SolutionStream(uint[][] firstFont)
            {
                this.firstFont = firstFont;
            }

            public uint CopyBuilder(int firstFont, int currentValues, bool currentId, bool containerInstance)
            {
                return this.firstFont[firstFont][currentValues];
            }
        }

        /// <summary>
        /// Gives each corner its own colour: the flags add one to the column and row index, so cell
        /// (2, 1) with both flags set reads [3][2], and the array must match the height grid's
        /// size.
        /// </summary>
        private class ReferenceService : StoreTable
        {
            private readonly uint[][] firstFont;
            public ReferenceService(uint[][] firstFont)
            {
                this.firstFont = firstFont;
            }

            public uint CopyBuilder(int firstFont, int currentValues, bool currentId, bool containerInstance)
            {
                firstFont = currentId ? firstFont + 1 : firstFont;
                currentValues = containerInstance ? currentValues + 1 : currentValues;
                return this.firstFont[firstFont][currentValues];
            }
        }
    }
}
