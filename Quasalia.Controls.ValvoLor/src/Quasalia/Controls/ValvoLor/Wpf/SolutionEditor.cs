/*
 * Batches vertices for one Direct3D 10 effect into a dynamic vertex buffer and draws them as a
 * list of operations. DeployToolbar maps the buffer with write-discard and resets the vertex count
 * and the operation list. The protected writers then append vertices to the mapped stream, while
 * subclasses record operations whose Start and Count index those vertices. GenerateAssembly unmaps
 * the buffer, binds it with the stride from SelectClient, and draws the operations with
 * per-operation constants and then the recorded operations with the device's scene constants.
 * Afterwards the stream is null, so DeployToolbar must run again before more vertices are written.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Quasalia.Controls.SciChart.Wpf;
using SharpDX;
using SharpDX.Direct3D10;

using Buffer = SharpDX.Direct3D10.Buffer;
using Device = SharpDX.Direct3D10.Device;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal class SolutionEditor : IDisposable
    {
        #region Definition of Fields

        protected Device _device;
        protected Buffer _buffer;
        protected DataStream _stream;
        /// <summary>
        /// Pending operations, each covering Count vertices from vertex Start of the current buffer
        /// contents. The list is cleared by DeployToolbar and after drawing.
        /// </summary>
        protected readonly List<NodeStack> _operations = new List<NodeStack>();
        /// <summary>
        /// Recorded operations, drawn after _operations using the shared scene constants and
        /// cleared once drawn.
        /// </summary>
        protected readonly List<DatabaseSet> _renderRecord = new List<DatabaseSet>();
        /// <summary>
        /// Number of vertices written since the last map; DeployToolbar and GenerateAssembly reset
        /// it to 0.
        /// </summary>
        protected int _numVertices;
        /// <summary>
        /// Capacity in vertices, not bytes; the constructor shows the conversion.
        /// </summary>
        protected int _maxVertices;

        /// <summary>
        /// Must be set before RedrawSize is read, because RedrawSize dereferences it.
        /// </summary>
        public ControlService _deviceService;
        
        protected Effect _effect;
        private NetworkFactory<PluginScope> _constantsService;
        /// <summary>
        /// Effect variable named tx2D, set for each operation that carries a shader resource view.
        /// </summary>
        private EffectShaderResourceVariable _fxTextureVar;
        protected InputLayout _inputLayout;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SolutionEditor"/> class.
        /// </summary>
        /// <param name="maxVertices">The max vertices.</param>
        /// <param name="device">The device</param>
        /// <param name="effect">The effect.</param>
        public SolutionEditor(int maxVertices, Device device, Effect effect)
        {
            ReferenceQueue.ViewReference(device, QueueLoader.ViewReference(2487));
            ReferenceQueue.ViewReference(effect, QueueLoader.ViewReference(2500));

            _device = device;
            // BufferDescription takes a size in bytes, so maxVertices is a byte count here. The
            // buffer is dynamic and CPU-writable so it can be mapped with write-discard for each
            // batch.
            _buffer = new Buffer(device, new BufferDescription(maxVertices, ResourceUsage.Dynamic, BindFlags.VertexBuffer, CpuAccessFlags.Write, ResourceOptionFlags.None));
            // Turns the byte size into a vertex capacity. For example, 8000 bytes with the base
            // 8-byte Vector2 vertex gives 1000 vertices. SelectClient and ViewReference are
            // virtual and run here, before any subclass constructor body.
            _maxVertices = maxVertices/ SelectClient();
            _effect = effect;

            _fxTextureVar = _effect.GetVariableByName("tx2D").AsShaderResource();
            _constantsService = new NetworkFactory<PluginScope>(device);
            ViewReference();
        }

        /// <summary>
        /// Profiles the specified tag.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <param name="args">The args.</param>
        protected void SearchOptions(string tag, params object[] args)
        {
        }

      
        /// <summary>
        /// Initializes the vertex layout.
        /// </summary>
        public virtual void ViewReference()
        {
            var technique = _effect.GetTechniqueByIndex(7);
            var pass = technique.GetPassByIndex(0);
            var signature = pass.Description.Signature;
            // The base layout has one POSITION element of two 32-bit floats at offset 0, matching
            // the 8-byte base vertex. It is built from the signature of pass 0 of technique 7.
            _inputLayout = new InputLayout(_device, (byte[])signature, new[] { new InputElement("POSITION", 0, SharpDX.DXGI.Format.R32G32_Float, 0, 0) });
        }

        /// <summary>
        /// Gets the size of the vertex.
        /// </summary>
        /// <returns>
        /// The size of the vertex.
        /// </returns>
        public virtual int SelectClient()
        {
            // Stride in bytes, used for both the buffer capacity and the vertex binding. It must
            // equal what the writers emit per vertex: 8 for two floats, 12 for a Point plus an int
            // colour, 16 for a Vector3 plus a uint, and 28 with a normal.
            return Vector2.SizeInBytes;
        }

        /// <summary>
        /// Sets the current technique and input layout
        /// </summary>
        /// <param name="operation">The operation.</param>
        public void SearchOptions(DatabaseDesigner operation)
        {
            var technique = _effect.GetTechniqueByIndex((int)operation);
            var pass = technique.GetPassByIndex(0);
            var signature = pass.Description.Signature;
            
            // Of the values looked up above, only the input layout is set on the device.
            _device.InputAssembler.InputLayout = _inputLayout;
        }

        /// <summary>
        /// Sets the current technique and input layout
        /// </summary>
        /// <param name="etype">The etype.</param>
        public void SearchOptions(StubType etype)
        {
            var technique = _effect.GetTechniqueByIndex((int)etype);
            var pass = technique.GetPassByIndex(0);
            var signature = pass.Description.Signature;

            _device.InputAssembler.InputLayout = _inputLayout;
        }


        
        /// <summary>
        /// Gets the space left.
        /// </summary>
        /// <value>
        /// The space left.
        /// </value>
        protected int SpaceLeft
        {
            // The writers do not check capacity, so callers test this value before writing and
            // flush when it reaches zero.
            get { return _maxVertices - _numVertices; }
        }
        
        /// <summary>
        /// Gets the redraw size.
        /// </summary>
        /// <value>
        /// The redraw size.
        /// </value>
        public Size RedrawSize
        {
            get { return _deviceService.ViewportSize; }
        }
        /// <summary>
        /// Release all resources
        /// </summary>
        public void Dispose()
        {
            if (_constantsService != null)
                _constantsService.Dispose();
            // The buffer is disposed unconditionally; _stream is not disposed here.
            _buffer.Dispose();
            if (_inputLayout != null)
                _inputLayout.Dispose();
        }

        /// <summary>
        /// Renders a Vertex
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        protected void SearchOptions(float x, float y)
        {
            // The writers need a mapped stream; after GenerateAssembly _stream is null, and
            // writing throws a NullReferenceException.
            _stream.Write(x);
            _stream.Write(y);
            ++_numVertices;
        }

        
        /// <summary>
        /// Renders a Vertex
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        protected void HideDialog(double x, double y)
        {
            _stream.Write((float)x);
            _stream.Write((float)y);
            ++_numVertices;
        }

        /// <summary>
        /// Renders a Vertex
        /// </summary>
        /// <param name="point">The point.</param>
        protected void SearchOptions(Point point)
        {
            _stream.Write((float)point.X);
            _stream.Write((float)point.Y);
            ++_numVertices;
        }

        /// <summary>
        /// Renders the vertex.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="color">The color.</param>
        protected void SearchOptions(Point point, int color )
        {
            // A 12-byte vertex made of two floats followed by an int colour.
            _stream.Write((float)point.X);
            _stream.Write((float)point.Y);
            _stream.Write(color);
            ++_numVertices;
        }

        protected void HideDialog(float x, float y, int color)
        {
            _stream.Write(x);
            _stream.Write(y);
            _stream.Write(color);
            ++_numVertices;
        }
        protected void SearchOptions(Vector3 pt , uint color)
        {
            // A 16-byte vertex made of three floats followed by a uint colour.
            _stream.Write(pt.X);
            _stream.Write(pt.Y);
            _stream.Write(pt.Z);
            _stream.Write<uint>(color);
            ++_numVertices;
        }

        protected void SearchOptions(Vector3 pt, Vector3 normal, uint color)
        {
            // A 28-byte vertex made of position, normal and colour.
            _stream.Write(pt.X);
            _stream.Write(pt.Y);
            _stream.Write(pt.Z);
            _stream.Write(normal.X);
            _stream.Write(normal.Y);
            _stream.Write(normal.Z);
            _stream.Write(color);
            ++_numVertices;
        }
        /// <summary>
        /// Gets the top stack.
        /// </summary>
        /// <returns></returns>
        protected NodeStack SearchOptions()
        {
            // Returns the last operation, or null when there are none, so a subclass can extend
            // that operation's Count instead of adding a new one.
            if (_operations.Count > 0)
                return _operations[_operations.Count - 1];
            else
                return null;
        }

       /// <summary>
        /// Resets the rendering and re-binds the DX10 buffer
        /// </summary>
        public  void DeployToolbar()
       {
           // The count and the operations are reset along with the write-discard map, because
           // earlier buffer contents are not kept and old Start values would point at discarded
           // vertices.
           _numVertices = 0;
           _operations.Clear();
           _stream = _buffer.Map(MapMode.WriteDiscard, MapFlags.None);
           if (_stream == null)
               throw new InvalidOperationException();
       }

        /// <summary>
        /// Flushes all buffers to the command Direct3D10.Device
        /// </summary>
        private void HideStore()
        {
            PluginScope lastConstants = new PluginScope();
            EffectPass lastEffectPass = null;

            StubDictionary.DeviceIntance.SelectClient(false);

            _device.InputAssembler.InputLayout = _inputLayout;

            foreach (var op in _operations)
            {
                // Set texture for bitmap renderer
                if (op.ShaderResourceView != null)
                {
                    // A texture is bound only for operations that carry a view, and it is cleared
                    // after each draw.
                    _fxTextureVar.SetResource(op.ShaderResourceView);
                }

                _device.InputAssembler.PrimitiveTopology = op.Topology;

                var technique = _effect.GetTechniqueByIndex((int) op.Effect);
                var applyPass = technique.GetPassByIndex(0);

                // The pass is re-applied when it differs from the last one or when the operation
                // has a texture, so the newly set texture variable takes effect.
                if (!ReferenceEquals(applyPass, lastEffectPass) || op.ShaderResourceView != null)
                {
                    applyPass.Apply();
                    lastEffectPass = applyPass;
                }

                // Set new constants
                if (!op.Constants.ViewReference(lastConstants))
                {
                    // Runs when ViewReference on the operation's constants returns false for the
                    // last uploaded constants. lastConstants starts as a default PluginScope.
                    _constantsService.ViewReference(op.Constants);
                    lastConstants = op.Constants;
                }

                // The same constant buffer is bound to slot 0 of the geometry and vertex shaders
                // for every operation.
                _device.GeometryShader.SetConstantBuffer(0, _constantsService.Buffer);
                _device.VertexShader.SetConstantBuffer(0, _constantsService.Buffer);
                // Draws Count vertices starting at vertex Start, both taken from the writer counts
                // when the operation was recorded.
                _device.Draw(op.Count, op.Start);
                _fxTextureVar.SetResource(null);
            }

            _operations.Clear();
        }

       

       /// <summary>
       /// Draws the recorded render operations using the shared scene constants
       /// </summary>
        private void EnableStream()
        {
            EffectPass lastEffectPass = null;
            StubDictionary.DeviceIntance.SelectClient(true);
            _device.InputAssembler.InputLayout = _inputLayout;
            // Rebinds the vertex buffer with the stride from SelectClient at offset 0.
            _device.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(_buffer, SelectClient(), 0));

            foreach (var op in _renderRecord)
            {
                if (op.ShaderResourceView != null)
                {
                    _fxTextureVar.SetResource(op.ShaderResourceView);
                }
                _device.InputAssembler.PrimitiveTopology = op.Topology;
                var technique = _effect.GetTechniqueByIndex((int) op.Effect);
                var applyPass = technique.GetPassByIndex(0);
                if (!ReferenceEquals(applyPass, lastEffectPass) || op.ShaderResourceView != null)
                {
                    applyPass.Apply();
                    lastEffectPass = applyPass;
                }

                // Set new constants
                StubDictionary.DeviceIntance.SceneConstants.ParameterA = op.Constants.ParameterA;
                StubDictionary.DeviceIntance.SceneConstants.ParameterB = op.Constants.ParameterB;
                StubDictionary.DeviceIntance.CheckGroup();
                _device.GeometryShader.SetConstantBuffer(0, StubDictionary.DeviceIntance.SceneConstantsBuffer.Buffer);
                _device.PixelShader.SetConstantBuffer(0, StubDictionary.DeviceIntance.SceneConstantsBuffer.Buffer);
                _device.VertexShader.SetConstantBuffer(0, StubDictionary.DeviceIntance.SceneConstantsBuffer.Buffer);
                _device.Draw(op.Count, op.Start);
            }
            _renderRecord.Clear();
            StubDictionary.DeviceIntance.SelectClient(false);
        }

       
        public void GenerateAssembly()
        {
            _numVertices = 0;
            // The buffer is unmapped before any draw so the written vertices can be used by the
            // device. The count is reset so that writes after the next map start at vertex 0.
            _buffer.Unmap();

            if (_stream != null)
                _stream.Dispose();

            _stream = null;
            // Returning early when nothing was recorded still leaves the buffer unmapped and
            // _stream null, so DeployToolbar is required before writing again.
            if (_operations.Count == 0 && _renderRecord.Count == 0)
                return;

            // Render mesh input layout
            _device.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(_buffer, SelectClient(), 0));
            HideStore();
            EnableStream();
        }
    }
}
