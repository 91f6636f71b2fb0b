/*
 * Holds mutable state for one Direct3D 10 rendering item: a vertex range from StartIndex spanning
 * VertexCount vertices, a primitive topology, Geometry and Effect objects, and a shader resource
 * view.
 */
namespace Quasalia.Controls.ValvoLor.Wpf
{
    using SharpDX.Direct3D;
    using SharpDX.Direct3D10;

    internal class FunctionSerializer
    {
        internal int StartIndex;
        internal int VertexCount;
        internal SelectionResolver Geometry;
        internal PrimitiveTopology Topology;
        internal DatabaseStack Effect;

        public ShaderResourceView ShaderResourceView { get; set; }
    }
}
