/*
 * Carries what one draw needs: a vertex offset and count inside a GeometryBuffer, a primitive
 * topology, frame constants and a shader resource view.
 */
using System.Windows;

namespace App.Rendering.D3D10Buffers
{
    class RenderBatch
    {
        internal int VertexOffset;

        internal int VertexCount;

        internal GeometryBuffer Geometry;

        internal SharpDX.Direct3D.PrimitiveTopology Topology;

        internal FrameConstants Effect;

        /// <summary>
        /// The property reads and writes this field directly, with no checks.
        /// </summary>
        private SharpDX.Direct3D10.ShaderResourceView shaderResourceView;

        public RenderBatch()
            : base()
        {
        }

        public SharpDX.Direct3D10.ShaderResourceView ShaderResourceView
        {
            get
            {
                return shaderResourceView;
            }

            set
            {
                shaderResourceView = value;
            }
        }
    }
}
