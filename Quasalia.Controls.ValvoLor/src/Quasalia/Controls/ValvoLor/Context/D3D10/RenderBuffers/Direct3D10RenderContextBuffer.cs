/*
 * Manages one dynamic Direct3D10 vertex buffer into which 2D and 3D geometry is batched and then
 * drawn. Begin resets the write position, clears the queued 2D primitives and maps the buffer for
 * discard-writing. Derived classes then append vertices with the Add methods and queue
 * PrimitiveInfo or PrimitiveInfo3D entries that describe ranges of them. End unmaps the buffer,
 * binds it with the stride from GetVertexByteSize, and draws the 2D queue followed by the 3D
 * queue, emptying each. Vertex data and stride must agree, so a derived class writes only vertices
 * of the size its GetVertexByteSize returns and its Initialize layout describes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using SharpDX;
using SharpDX.D3DCompiler;
using SharpDX.Direct3D;
using SharpDX.Direct3D10;
using SharpDX.DXGI;
using Quasalia.Controls.SciChart.Utility;
using Quasalia.Controls.ValvoLor.Engine2D.Data;
using Quasalia.Controls.ValvoLor.Engine2D.Drawables;
using Buffer = SharpDX.Direct3D10.Buffer;
using Color = System.Windows.Media.Color;
using Device = SharpDX.Direct3D10.Device;

namespace Quasalia.Controls.ValvoLor.Context.D3D10.RenderBuffers
{
    /// <summary>
    ///     Defines a render buffer in a <see cref="DxRenderContext" /> for the high performance Direct3D10 Rendering mode
    /// </summary>
    internal class Direct3D10RenderContextBuffer : IDisposable
    {
        protected Device _device;
        protected Buffer _vertexBuffer;
        protected DataStream _vertexBufferStream;
        /// <summary>
        /// Counts vertices written since Begin, not bytes; it is both the next primitive's
        /// StartVertex and the amount of capacity already used.
        /// </summary>
        protected int _currentVertexIndex;
        protected int _maxVertexCount;
        /// <summary>
        /// The constructor does not set this, so it must be assigned before ViewportSize is read.
        /// </summary>
        public DxRenderContext _context;

        protected Effect _effect;
        /// <summary>
        /// Holds the 2D drawing constants; 3D draws use the renderer's global constants buffer
        /// instead.
        /// </summary>
        private ConstantBuffer<DrawingConstantsForShaders> _constantBuffer;
        /// <summary>
        /// The effect's spriteTexture variable, set per primitive for textured draws and reset to
        /// null after each draw.
        /// </summary>
        private EffectShaderResourceVariable _spriteTextureVariableResourceInShader;
        protected InputLayout _inputLayout;

        protected void WriteToDebug(string format, params object[] args)
        {
        }

        /// <summary>
        /// The 2D queue is cleared by Begin and after each 2D render, while the 3D queue below is
        /// cleared only after it has been rendered.
        /// </summary>
        protected readonly List<PrimitiveInfo> _primitives = new List<PrimitiveInfo>();
        protected readonly List<PrimitiveInfo3D> _primitives3D = new List<PrimitiveInfo3D>();

        /// <summary>
        ///     Initializes a new instance of the Direct3D10RenderContextBuffer class with the specified memory allocation
        /// </summary>
        /// <param name="iMemoryREquired"></param>
        /// <param name="device"></param>
        /// <param name="effect"></param>
        public Direct3D10RenderContextBuffer(int iMemoryREquired, Device device, Effect effect)
        {
            Guard.NotNull(device, "device");
            Guard.NotNull(effect, "effect");

            _device = device;
            // Dynamic usage with CPU write access is what lets Begin map the buffer with
            // WriteDiscard for every batch.
            _vertexBuffer = new Buffer(device, new BufferDescription(iMemoryREquired,
                                                                        ResourceUsage.Dynamic,
                                                                        BindFlags.VertexBuffer,
                                                                        CpuAccessFlags.Write, ResourceOptionFlags.None));
            // Capacity in whole vertices by integer division: 1,200,000 bytes at a 12-byte stride
            // gives 100,000, and any leftover bytes go unused.
            _maxVertexCount = iMemoryREquired/GetVertexByteSize();
            _effect = effect;

            _spriteTextureVariableResourceInShader = _effect.GetVariableByName("spriteTexture").AsShaderResource();
            _constantBuffer = new ConstantBuffer<DrawingConstantsForShaders>(device);

            // GetVertexByteSize and Initialize are virtual and called from this constructor, so a
            // derived override runs before the derived constructor body and can rely only on
            // fields set here.
            Initialize();
        }

        internal List<PrimitiveInfo> Primitives
        {
            get { return _primitives; }
        }

        internal int CurrentVertexIndex
        {
            set { _currentVertexIndex = value; }
            get { return _currentVertexIndex; }
        }

        internal int MaxVertexCount
        {
            get { return _maxVertexCount; }
        }

        /// <summary>
        ///     Initialize the object with it's render effect and rendering technique
        /// </summary>
        public virtual void Initialize()
        {
            // The default layout is a single float2 POSITION, matching the 8-byte stride from
            // GetVertexByteSize and the position-only AddVertex overloads.
            EffectTechnique technique = _effect.GetTechniqueByIndex(7);
            EffectPass pass = technique.GetPassByIndex(0);
            ShaderBytecode effectWpfLlnSignature = pass.Description.Signature;

            // Layout from VertexShader input signature
            _inputLayout = new InputLayout(_device, effectWpfLlnSignature,
                                              new[]
                                                  {
                                                      new InputElement("POSITION", 0, Format.R32G32_Float, 0, 0),
                                                  });
        }

        /// <summary>
        ///     On derived classes, provides the size of a single vertex, in bytes
        /// </summary>
        /// <returns></returns>
        public virtual int GetVertexByteSize()
        {
            return Vector2.SizeInBytes;
        }

        /// <summary>
        /// Only the input layout is applied to the device here; the pass is applied when the queued
        /// primitives are rendered.
        /// </summary>
        public void SetDrawingTechnique(RenderingTechniqueIndex2D techniqueIndex)
        {
            EffectTechnique technique = _effect.GetTechniqueByIndex((int)techniqueIndex);
            EffectPass pass = technique.GetPassByIndex(0);
            ShaderBytecode effectWpfLlnSignature = pass.Description.Signature;
            _device.InputAssembler.InputLayout = _inputLayout;
        }

        public void SetDrawingTechnique3D(RenderingTechniqueIndex3D techniqueIndex)
        {
            EffectTechnique technique = _effect.GetTechniqueByIndex((int)techniqueIndex);
            EffectPass pass = technique.GetPassByIndex(0);
            ShaderBytecode effectWpfLlnSignature = pass.Description.Signature;
            _device.InputAssembler.InputLayout = _inputLayout;
        }

        /// <summary>
        ///     Returns the number of vertices remaining in the buffer before it must be flushed/rendered
        /// </summary>
        protected int VertexCountRemainingInBuffer
        {
            // Derived render methods compare this with the number of vertices they are about to
            // write, and flush through End and Begin when it is smaller.
            get { return _maxVertexCount - _currentVertexIndex; }
        }

        /// <summary>
        ///     Gets the size of the viewport (back buffer refers) to
        /// </summary>
        public Size ViewportSize
        {
            get { return _context.ViewportSize; }
        }

        #region Dispose Method

        /// <summary>
        /// Releases the constant buffer, input layout and vertex buffer created by this object; the
        /// device and effect passed to the constructor are left to their owner.
        /// </summary>
        public void Dispose()
        {
            if (_constantBuffer != null) _constantBuffer.Dispose();
            if (_inputLayout != null) _inputLayout.Dispose();
            _vertexBuffer.Dispose();
        }

        #endregion

        #region Vertex Stream Methods

        /// <summary>
        /// Each Add method writes its fields in order and advances the count by one vertex,
        /// whatever its size: 8 bytes here, 16 and 24 for textured, 12 for 2D colored, 16 for 3D
        /// colored and 28 for lit vertices. Mixing sizes within one batch shifts every later vertex
        /// against the bound stride.
        /// </summary>
        protected void AddVertex(float x, float y)
        {
            _vertexBufferStream.Write(x);
            _vertexBufferStream.Write(y);
            _currentVertexIndex++;
        }

        protected void AddVertex(double x, double y)
        {
            _vertexBufferStream.Write((float)x);
            _vertexBufferStream.Write((float)y);
            _currentVertexIndex++;
        }

        protected void AddVertex(Point p)
        {
            _vertexBufferStream.Write((float)p.X);
            _vertexBufferStream.Write((float)p.Y);
            _currentVertexIndex++;
        }

        protected void AddTexturedVertex(Point p, float u, float v)
        {
            _vertexBufferStream.Write((float)p.X);
            _vertexBufferStream.Write((float)p.Y);
            _vertexBufferStream.Write(u);
            _vertexBufferStream.Write(v);
            _currentVertexIndex++;
        }

        protected void AddTexturedVertex(Point p, float u, float v, float s, float t)
        {
            _vertexBufferStream.Write((float)p.X);
            _vertexBufferStream.Write((float)p.Y);
            _vertexBufferStream.Write(u);
            _vertexBufferStream.Write(v);
            _vertexBufferStream.Write(s);
            _vertexBufferStream.Write(t);
            _currentVertexIndex++;
        }

        /// <summary>
        /// The color is written as 32 raw bits after the position, where a colored layout, such as
        /// the gamma series one, reads it as B8G8R8A8_UNorm at byte 8.
        /// </summary>
        protected void AddColoredVertex(Point p, int pixelColorsArgb)
        {
            _vertexBufferStream.Write((float)p.X);
            _vertexBufferStream.Write((float)p.Y);
            _vertexBufferStream.Write(pixelColorsArgb);
            _currentVertexIndex++;
        }

        internal void AddColoredVertex(float x, float y, int pixelColorsArgb)
        {
            _vertexBufferStream.Write(x);
            _vertexBufferStream.Write(y);
            _vertexBufferStream.Write(pixelColorsArgb);
            _currentVertexIndex++;
        }

        internal void AddColoredVertex(double x, double y, uint pixelColorsArgb)
        {
            _vertexBufferStream.Write((float) x);
            _vertexBufferStream.Write((float) y);
            _vertexBufferStream.Write(pixelColorsArgb);
            _currentVertexIndex++;
        }

        protected void AddColoredVertex(Vector3 position, uint pixelColorsArgb)
        {
            _vertexBufferStream.Write(position.X);
            _vertexBufferStream.Write(position.Y);
            _vertexBufferStream.Write(position.Z);
            _vertexBufferStream.Write(pixelColorsArgb);
            _currentVertexIndex++;
        }

        protected void AddColoredLitVertex(Vector3 position, Vector3 normal, uint pixelColorsArgb)
        {
            _vertexBufferStream.Write(position.X);
            _vertexBufferStream.Write(position.Y);
            _vertexBufferStream.Write(position.Z);
            _vertexBufferStream.Write(normal.X);
            _vertexBufferStream.Write(normal.Y);
            _vertexBufferStream.Write(normal.Z);
            _vertexBufferStream.Write(pixelColorsArgb);
            _currentVertexIndex++;
        }
        #endregion

        /// <summary>
        /// Returns the last queued 2D primitive, or null when the queue is empty.
        /// </summary>
        protected PrimitiveInfo GetPreviousPrimitive()
        {
            if (_primitives.Count > 0) return _primitives[_primitives.Count - 1];
            return null;
        }

        /// <summary>
        /// Instructs the Managed DirectX layer that batching of draw
        /// commands is about to begin
        /// </summary>
        public void Begin()
        {
            // Resetting the index makes this batch's StartVertex values begin at 0.
            _currentVertexIndex = 0;
            _primitives.Clear();
            // WriteDiscard hands back fresh memory, so earlier contents are not preserved and the
            // GPU can keep reading the previous batch.
            _vertexBufferStream = _vertexBuffer.Map(MapMode.WriteDiscard, MapFlags.None);
            if (_vertexBufferStream == null) throw new InvalidOperationException("Unnable to create a Vertex Buffer Stream");
        }

        /// <summary>
        /// Draws the batched 2D primitives
        /// </summary>
        private void Render2DPrimitives()
        {
            var previousDrawingConstants = new DrawingConstantsForShaders();
            // Without this flag, a first primitive whose constants equal the default struct would
            // draw with whatever the constant buffer held before.
            bool constantsUploaded = false;
            EffectPass previousPass = null;
            // 2D geometry is drawn with culling and depth testing off, so triangle winding does
            // not matter and later draws land on top of earlier ones.
            Direct3D10Renderer.Instance.SetCullingEnabled(false);
            Direct3D10Renderer.Instance.SetDepthTestEnabled(false);
            _device.InputAssembler.InputLayout = _inputLayout;
            foreach (PrimitiveInfo primitiveInfo in _primitives)
            {
                if(primitiveInfo.ShaderResourceView != null)
                    _spriteTextureVariableResourceInShader.SetResource(primitiveInfo.ShaderResourceView);
                _device.InputAssembler.PrimitiveTopology = primitiveInfo.PrimitiveType;

                EffectTechnique technique = _effect.GetTechniqueByIndex((int)primitiveInfo.RenderingTechniqueIndex);
                EffectPass pass = technique.GetPassByIndex(0);
                // The pass is reapplied when it changes, and also for every textured primitive, so
                // that Apply commits the texture just set on the effect variable.
                if (pass != previousPass || primitiveInfo.ShaderResourceView != null)
                {
                    pass.Apply();
                    previousPass = pass;
                }

                // The constant buffer is uploaded for the first primitive and afterwards only
                // when the constants change.
                if (!constantsUploaded || !primitiveInfo.DrawingConstantsForShaders.Equals(previousDrawingConstants))
                {
                    _constantBuffer.UpdateValue(primitiveInfo.DrawingConstantsForShaders);
                    previousDrawingConstants = primitiveInfo.DrawingConstantsForShaders;
                    constantsUploaded = true;
                }

                // The constant buffer is rebound for the geometry and vertex shaders before every
                // draw.
                _device.GeometryShader.SetConstantBuffer(0, _constantBuffer.Buffer);
                _device.VertexShader.SetConstantBuffer(0, _constantBuffer.Buffer);

                _device.Draw(primitiveInfo.VertexCount, primitiveInfo.StartVertex);
                // Clearing the texture variable keeps a later untextured primitive from inheriting
                // it.
                _spriteTextureVariableResourceInShader.SetResource(null);
            }

            _primitives.Clear();
        }

        private void Render3DPrimitives()
        {
            EffectPass previousPass = null;
            // 3D geometry turns culling and depth testing on; afterwards only culling is switched
            // back off.
            Direct3D10Renderer.Instance.SetCullingEnabled(true);
            Direct3D10Renderer.Instance.SetDepthTestEnabled(true);
            _device.InputAssembler.InputLayout = _inputLayout;
            _device.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(_vertexBuffer, GetVertexByteSize(),0));

            foreach (PrimitiveInfo3D primitiveInfo in _primitives3D)
            {
                if (primitiveInfo.ShaderResourceView != null)
                    _spriteTextureVariableResourceInShader.SetResource(primitiveInfo.ShaderResourceView);
                _device.InputAssembler.PrimitiveTopology = primitiveInfo.PrimitiveType;

                EffectTechnique technique = _effect.GetTechniqueByIndex((int)primitiveInfo.RenderingTechniqueIndex);
                EffectPass pass = technique.GetPassByIndex(0);
                if (pass != previousPass || primitiveInfo.ShaderResourceView != null)
                {
                    pass.Apply();
                    previousPass = pass;
                }

                // Each primitive's custom parameters are copied into the renderer's global
                // constants before RefreshTransforms is called, and that renderer buffer is then
                // bound to the geometry, pixel and vertex shaders.
                Direct3D10Renderer.Instance._globalConstants.CustomParameters = primitiveInfo.DrawingConstantsForShaders.CustomParameters;
                Direct3D10Renderer.Instance._globalConstants.CustomParameters2 = primitiveInfo.DrawingConstantsForShaders.CustomParameters2;
                Direct3D10Renderer.Instance.RefreshTransforms();

                _device.GeometryShader.SetConstantBuffer(0, Direct3D10Renderer.Instance._globalConstantsBuffer.Buffer);
                _device.PixelShader.SetConstantBuffer(0, Direct3D10Renderer.Instance._globalConstantsBuffer.Buffer);
                _device.VertexShader.SetConstantBuffer(0, Direct3D10Renderer.Instance._globalConstantsBuffer.Buffer);

                _device.Draw(primitiveInfo.VertexCount, primitiveInfo.StartVertex);
                _spriteTextureVariableResourceInShader.SetResource(null);
            }

            _primitives3D.Clear();
            Direct3D10Renderer.Instance.SetCullingEnabled(false);
        }

        /// <summary>
        /// Instructs the Managed DirectX layer that batching of draw
        /// commands has completed. 
        /// </summary>
        public void End()
        {
            // The buffer is unmapped before any draw reads it, and the stream is disposed and
            // nulled so derived render methods throw until the next Begin.
            _currentVertexIndex = 0;
            _vertexBuffer.Unmap();
            if (_vertexBufferStream != null) _vertexBufferStream.Dispose();
            _vertexBufferStream = null;

            // With nothing queued, the buffer is left unbound and nothing is drawn.
            if (_primitives.Count == 0 && _primitives3D.Count == 0) return;

            _device.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(_vertexBuffer, GetVertexByteSize(), 0));
            // 2D is drawn before 3D, so the culling and depth state enabled for 3D never applies
            // to this batch's 2D draws.
            Render2DPrimitives();
            Render3DPrimitives();
        }
    }
}
