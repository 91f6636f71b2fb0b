/*
 * Plain mutable holder for rendering state: a vertex range, a primitive topology, Geometry and
 * Effect objects, a shader resource view and a 2D pen, all left at defaults until assigned.
 */
namespace Quasalia.Controls.ValvoLor.Wpf
{
    using Quasalia.Controls.SciChart.Rendering.Common;
    using SharpDX.Direct3D;
    using SharpDX.Direct3D10;

    internal class RegistryOptions
    {
        internal int StartIndex;
        internal int VertexCount;
        internal ProcessLoader Geometry;
        internal PrimitiveTopology Topology;
        internal ToolbarDesigner Effect;

        public RegistryOptions()
        {
        }

        public ShaderResourceView ShaderResourceView { get; set; }

        public IPen2D Pen { get; set; }
    }
}
