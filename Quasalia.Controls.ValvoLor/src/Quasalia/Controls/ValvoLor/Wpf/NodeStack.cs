using Quasalia.Controls.SciChart.Rendering.Common;
using SharpDX.Direct3D;
using SharpDX.Direct3D10;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    // <summary>    
    // A description of a single draw-instruction. Maintains a reference to the vertex-buffer segment (start index, length)
    // plus the <see cref="PrimitiveTopology" /> and <see cref="ShaderResourceView" /> to render with
    // </summary>

    internal class NodeStack
    {
        /// <summary>
        /// The start vertex index and vertex count of this draw call within the shared vertex
        /// buffer.
        /// </summary>
        internal int uriInstance;
        internal int windowCache;
        /// <summary>
        /// Selects which shader technique the draw call uses.
        /// </summary>
        internal DatabaseDesigner eu;
        internal PrimitiveTopology ev;
        /// <summary>
        /// The constant data is held by value, so later changes made by the caller to its own copy
        /// do not affect an instruction already queued.
        /// </summary>
        internal PluginScope ew;

        private ShaderResourceView shaderResourceView;
        private IPen2D pen;

        public NodeStack()
        {

        }

        public ShaderResourceView ShaderResourceView
        {
            get { return shaderResourceView; }
            set { shaderResourceView = value; }
        }

        public IPen2D Pen
        {
            get { return pen; }
            set { pen = value; }
        }
    }

    // <summary>    
    // A 3d version of <see cref="NodeStack" />. This is more complicated because the buffers can be mapped to mesh-data
    // </summary>

    internal class DatabaseSet
    {
        /// <summary>
        /// The start index and count of the segment this 3D draw call uses in its buffer.
        /// </summary>
        internal int uriInstance;
        internal int windowCache;
        internal StubType ez;
        internal PrimitiveTopology fa;
        /// <summary>
        /// The matrices and vectors uploaded to the 3D constant buffer for this draw call.
        /// </summary>
        internal DomainLayout fb;

        private ShaderResourceView shaderResourceView;
        
        public DatabaseSet()
        {

        }

        public ShaderResourceView ShaderResourceView
        {
            get { return shaderResourceView; }
            set { shaderResourceView = value; }
        }
    }
}
