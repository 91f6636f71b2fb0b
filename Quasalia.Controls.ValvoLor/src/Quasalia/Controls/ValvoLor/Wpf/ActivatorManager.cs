/*
 * Collects vertices in one dynamic Direct3D10 vertex buffer and draws them as batched calls.
 * ResolveGroup maps the buffer with WriteDiscard and resets the vertex count ei and the primary
 * batch list ek. Derived classes then write vertices through the protected fill helpers and append
 * batches that record technique, topology, start, count and constants. ResolveImage unmaps the
 * buffer, binds it with stride JoinControl() and draws the primary batches in ek, then the
 * secondary batches in el. The stride, the layout built by CopyBuilder and the bytes each fill
 * helper writes have to agree.
 */
using System;
using System.Collections.Generic;

using SharpDX;
using SharpDX.Direct3D10;
using SharpDX.D3DCompiler;
using SharpDX.DXGI;

using Device = SharpDX.Direct3D10.Device;
using Buffer = SharpDX.Direct3D10.Buffer;
using MapFlags = SharpDX.Direct3D10.MapFlags;

using Point = System.Windows.Point;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal class ActivatorManager : IDisposable
    {
        #region Constructors
        /// <summary>
        /// Capacity ej is bufferSize divided by the virtual stride, so a derived stride applies.
        /// For example, 12000 bytes give 1500 vertices at the base 8-byte stride and 1000 at
        /// DialogInvoker's 12-byte stride. Integer division drops any trailing partial vertex.
        /// </summary>
        public ActivatorManager(int bufferSize, Device device, Effect effect)
        {
            Quasalia.Controls.SciChart.Wpf.BuilderInfo.CopyBuilder(device, SymbolList.CopyBuilder(2487));
            Quasalia.Controls.SciChart.Wpf.BuilderInfo.CopyBuilder(effect, SymbolList.CopyBuilder(2500));

            ef = device;

            // Creates a buffer resource
            this.eg = new Buffer(device,
                new BufferDescription()
                {
                    SizeInBytes = bufferSize,
                    Usage = ResourceUsage.Dynamic,
                    BindFlags = BindFlags.VertexBuffer,
                    CpuAccessFlags = CpuAccessFlags.Write,
                    OptionFlags = ResourceOptionFlags.None
                }
                );

            // Calculate the maximum number of vertices fitting the buffer
            this.ej = bufferSize / JoinControl();

            // Keep the effect holding the rendering techniques
            this.en = effect;
            // Looked up once. Each batch sets it before its draw and sets it back to null
            // afterwards, so a texture never carries over to a later batch.
            this.textureVariable = this.en.GetVariableByName(SymbolList.CopyBuilder(2513)).AsShaderResource();

            this.shaderConstants = new Process<ToolbarDesigner>(device);

            // This virtual call from the constructor runs the derived override before the derived
            // constructor body, so an override can rely only on ef and en set above.
            this.CopyBuilder();
        }
        #endregion

        #region Methods
        protected void BuildMenuItem(string message, params object[] args)
        {
        }

        /// <summary>
        /// Builds the input layout from the signature of technique 7, pass 0, with one two-float
        /// element at byte offset 0, which fits the 8 bytes returned by JoinControl. The layout is
        /// stored in eq and bound before drawing, so an override that changes the elements has to
        /// change the stride to match.
        /// </summary>
        public virtual void CopyBuilder()
        {
            // Retrieve the shader technique from the effect
            EffectTechnique technique = this.en.GetTechniqueByIndex(7);
            EffectPass pass = technique.GetPassByIndex(0);

            ShaderBytecode inputSignature;
            inputSignature = pass.Description.Signature;

            // Creates the input layout used during rendering
            var layout = new InputLayout(this.ef, inputSignature, new[]
                {
                    new InputElement(SymbolList.CopyBuilder(2470), 0, Format.R32G32_Float, 0, 0)
                }
                );

            this.eq = layout;
        }

        public virtual int JoinControl()
        {
            // Two floats, 8 bytes. This sets both the buffer capacity and the stride of the
            // vertex-buffer binding.
            return Vector2.SizeInBytes;
        }

        public void BuildMenuItem(ProcessLoader techniqueIndex)
        {
            EffectTechnique technique = this.en.GetTechniqueByIndex((int)techniqueIndex);
            EffectPass pass = technique.GetPassByIndex(0);
            var inputSignature = pass.Description.Signature;

            this.ef.InputAssembler.InputLayout = this.eq;
        }

        public void BuildMenuItem(SelectionResolver techniqueIndex)
        {
            EffectTechnique technique = this.en.GetTechniqueByIndex((int)techniqueIndex);
            EffectPass pass = technique.GetPassByIndex(0);
            var inputSignature = pass.Description.Signature;

            this.ef.InputAssembler.InputLayout = this.eq;
        }

        /// <summary>
        /// Vertices still free in the current mapping. Callers test it before writing and flush
        /// with ResolveImage and ResolveGroup when it is short, because the fill helpers do no
        /// bounds check.
        /// </summary>
        protected int RemainingVertexCapacity { get { return this.ej - this.ei; } }

        /// <summary>
        /// Reads the public field em, which nothing in this class assigns, so it has to be set
        /// before any drawing call reads ViewportSize.
        /// </summary>
        public System.Windows.Size ViewportSize { get { return this.em.ViewportSize; } }

        /// <summary>
        /// Only the constant buffer, the input layout and the vertex buffer are released here.
        /// </summary>
        public void Dispose()
        {
            if (this.shaderConstants != null)
            {
                this.shaderConstants.Dispose();
            }

            if (this.eq != null)
            {
                this.eq.Dispose();
            }

            this.eg.Dispose();
        }

        #region Fill functions
        // Writes a single vertex into the mapped buffer
        protected void BuildMenuItem(float x, float y)
        {
            // ei counts vertices, not bytes, while the stream position advances by the bytes
            // written. Each helper must write exactly one stride per vertex, here 8 bytes, or
            // later vertices shift and batch offsets point into the wrong data.
            this.eh.Write(x);
            this.eh.Write(y);
            this.ei++;
        }

        // Writes a single vertex into the mapped buffer
        protected void ShowOptions(double x, double y)
        {
            this.eh.Write((float)x);
            this.eh.Write((float)y);
            this.ei++;
        }

        // Writes a single vertex into the mapped buffer
        protected void BuildMenuItem(Point point)
        {
            this.eh.Write((float)point.X);
            this.eh.Write((float)point.Y);
            this.ei++;
        }

        // Writes a single vertex into the mapped buffer
        protected void BuildMenuItem(Point point, Int32 color)
        {
            // Position plus a 32-bit color makes 12 bytes, the vertex size that DialogInvoker's
            // layout and stride expect.
            this.eh.Write((float)point.X);
            this.eh.Write((float)point.Y);
            this.eh.Write(color);
            this.ei++;
        }

        // Writes a single vertex into the mapped buffer
        protected void ShowOptions(float x, float y, Int32 color)
        {
            this.eh.Write(x);
            this.eh.Write(y);
            this.eh.Write(color);
            this.ei++;
        }

        // Writes a single vertex into the mapped buffer
        protected void BuildMenuItem(Vector3 position, UInt32 color)
        {
            this.eh.Write(position.X);
            this.eh.Write(position.Y);
            this.eh.Write(position.Z);
            this.eh.Write<UInt32>(color);
            this.ei++;
        }

        // Writes a single vertex into the mapped buffer
        protected void BuildMenuItem(Vector3 first, Vector3 second, UInt32 color)
        {
            // Two positions and a color, 28 bytes, still count as a single vertex.
            this.eh.Write(first.X);
            this.eh.Write(first.Y);
            this.eh.Write(first.Z);
            this.eh.Write(second.X);
            this.eh.Write(second.Y);
            this.eh.Write(second.Z);
            this.eh.Write<UInt32>(color);
            this.ei++;
        }

        protected RegistryOptions BuildMenuItem()
        {
            // Returns the newest primary batch so a caller can extend its vertex count instead of
            // adding a batch. It is null right after ResolveGroup, when ek is empty.
            return this.ek.Count > 0? (this.ek[this.ek.Count - 1]) : null;
        }
        #endregion
        public void ResolveGroup()
        {
            // WriteDiscard hands back fresh memory and earlier contents are gone, so pending
            // batches must already have been drawn; each flush here calls ResolveImage before this
            // method. The secondary list el is not cleared here.
            this.ei = 0;
            this.ek.Clear();
            this.eh = this.eg.Map(MapMode.WriteDiscard, MapFlags.None);
            if(this.eh == null)
            {
                throw new InvalidOperationException();
            }
        }

        private void DrawPrimaryBatches()
        {
            // Without the flag, a first batch whose constants equal default(ToolbarDesigner) would
            // match currentConstants and skip its upload.
            ToolbarDesigner currentConstants = new ToolbarDesigner();
            bool constantsUploaded = false;
            EffectPass lastPass = null;
            PathSet.Instance.JoinControl(false);
            this.ef.InputAssembler.InputLayout = this.eq;


            foreach (RegistryOptions batch in this.ek)
            {
                if (batch.ShaderResourceView != null)
                {
                    this.textureVariable.SetResource(batch.ShaderResourceView);
                }

                this.ef.InputAssembler.PrimitiveTopology = batch.fa;

                // Retrieve the shader technique from the effect
                EffectTechnique technique = this.en.GetTechniqueByIndex((int)batch.ez);
                EffectPass pass = technique.GetPassByIndex(0);

                // Apply runs again when the pass changes or a texture was just set, so the new
                // texture is committed before the draw.
                if (pass != lastPass || batch.ShaderResourceView != null)
                {
                    pass.Apply();
                    lastPass = pass;
                }
                // Constants are uploaded only when they differ from the previous batch. The first
                // batch always uploads its constants.
                if (!constantsUploaded || !batch.fb.Equals(currentConstants))
                {
                    this.shaderConstants.UpdateValue(batch.fb);
                    currentConstants = batch.fb;
                    constantsUploaded = true;
                }
                // Rebound after Apply on every batch, so slot 0 of the geometry and vertex shaders
                // holds this buffer at each draw.
                this.ef.GeometryShader.SetConstantBuffer(0, this.shaderConstants.CopyBuilder);
                this.ef.VertexShader.SetConstantBuffer(0, this.shaderConstants.CopyBuilder);

                // Draw takes the vertex count first and the start vertex second, so it draws
                // currentValues vertices from offset firstFont.
                this.ef.Draw(batch.currentValues, batch.firstFont);
                this.textureVariable.SetResource(null);
            }
            this.ek.Clear();
        }

        /// <summary>
        /// Draws the secondary batches with the shared constants on PathSet.Instance. The
        /// JoinControl(true)/JoinControl(false) pair brackets this block, and the method always
        /// ends by restoring false.
        /// </summary>
        private void DrawSecondaryBatches()
        {
            EffectPass lastPass = null;

            PathSet.Instance.JoinControl(true);
            this.ef.InputAssembler.InputLayout = this.eq;
            this.ef.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(this.eg, JoinControl(), 0));

            foreach (FunctionSerializer batch in this.el)
            {
                if (batch.ShaderResourceView != null)
                {
                    this.textureVariable.SetResource(batch.ShaderResourceView);
                }

                this.ef.InputAssembler.PrimitiveTopology = batch.fg;

                // Retrieve the shader technique from the effect
                EffectTechnique technique = this.en.GetTechniqueByIndex((int)batch.ff);
                EffectPass pass = technique.GetPassByIndex(0);

                if (pass != lastPass || batch.ShaderResourceView != null)
                {
                    pass.Apply();
                    lastPass = pass;
                }

                // Each batch's custom parameters overwrite the shared global constants on
                // PathSet.Instance. OpenComponent then runs before that buffer is bound to the
                // geometry, pixel and vertex shaders, so each draw sees its own batch's values.
                PathSet.Instance._globalConstants.CustomParameters = batch.fh.CustomParameters;
                PathSet.Instance._globalConstants.CustomParameters2 = batch.fh.CustomParameters2;

                PathSet.Instance.OpenComponent();

                this.ef.GeometryShader.SetConstantBuffer(0, PathSet.Instance._globalConstantsBuffer.CopyBuilder);
                this.ef.PixelShader.SetConstantBuffer(0, PathSet.Instance._globalConstantsBuffer.CopyBuilder);
                this.ef.VertexShader.SetConstantBuffer(0, PathSet.Instance._globalConstantsBuffer.CopyBuilder);

                this.ef.Draw(batch.currentValues, batch.firstFont);
                this.textureVariable.SetResource(null);
            }

            this.el.Clear();

            PathSet.Instance.JoinControl(false);
        }

        public void ResolveImage()
        {
            this.ei = 0;
            // Unmap comes first so the GPU can read what was written. The stream is then disposed
            // and set to null, and writing is not possible until ResolveGroup maps again.
            this.eg.Unmap();
            if(this.eh != null)
            {
                this.eh.Dispose();
            }
            this.eh = null;

            if(this.ek.Count == 0 && this.el.Count == 0)
            {
                return;
            }

            this.ef.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(this.eg, JoinControl(), 0));
            
            DrawPrimaryBatches();
            DrawSecondaryBatches();
        }
        #endregion

        #region Fields
        protected Device ef;
        protected Buffer eg;
        /// <summary>
        /// Open write stream; it is null between ResolveImage and the next ResolveGroup.
        /// </summary>
        protected DataStream eh;
        /// <summary>
        /// Vertices written in the current mapping; both ResolveGroup and ResolveImage reset it.
        /// </summary>
        protected int ei;
        protected int ej;
        /// <summary>
        /// Primary batches, drawn with shaderConstants; cleared after they are drawn and on each
        /// ResolveGroup.
        /// </summary>
        readonly protected List<RegistryOptions> ek = new List<RegistryOptions>();
        readonly protected List<FunctionSerializer> el = new List<FunctionSerializer>();
        public AssemblyInvoker em;
        protected Effect en;
        private Process<ToolbarDesigner> shaderConstants;
        private EffectShaderResourceVariable textureVariable;
        protected InputLayout eq;
        #endregion
    }
}
