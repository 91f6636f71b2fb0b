using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Quasalia.Controls.SciChart.Utility;
using Quasalia.Controls.ValvoLor.Common;
using Quasalia.Controls.ValvoLor.Rendering;
using SharpDX;
using SharpDX.Direct3D10;
using SharpDX.Direct3D9;
using SharpDX.DXGI;
using CpuAccessFlags = SharpDX.Direct3D10.CpuAccessFlags;
using Device1 = SharpDX.Direct3D10.Device1;
using Format = SharpDX.DXGI.Format;
using PresentFlags = SharpDX.DXGI.PresentFlags;
using QueryType = SharpDX.Direct3D10.QueryType;
using Resource = SharpDX.DXGI.Resource;
using Surface = SharpDX.Direct3D9.Surface;
using Usage = SharpDX.Direct3D9.Usage;

namespace Quasalia.Controls.ValvoLor.Context.D3D10
{
    /// <summary>
    /// Internal implementation of a Direct3D10 <see cref="Image"/> which has a color rendertarget and supports depth testing.
    /// </summary>
    internal class Direct3D10Image : IDisposable
    {
        #region Fields 

        private readonly Image _image;
        private Texture2D _colorTexture;
        private Texture2D _depthTexture;
        private readonly D3DImage _d3dImage;
        private Texture _dx9Texture;
        private Surface _dx9BackBufferCopySurface;
        private readonly object _syncRoot = new object();

        #endregion

        #region Ctors

        internal Direct3D10Image(Image image)
        {
            Guard.NotNull(image, "image");

            _d3dImage = new D3DImage();
            _image = image;
            // The D3DImage is shown from the start; the remote-desktop path replaces it with a
            // WriteableBitmap.
            _image.Source = _d3dImage;

            _d3dImage.IsFrontBufferAvailableChanged += OnIsFrontBufferAvailableChanged;

            // The default clear colour is fully transparent black.
            ClearColor = new Color4(0, 0, 0, 0);
        }

        #endregion

        #region Properties

        public RenderTargetView ColorTargetView { get; private set; }
        public Device1 D3D10Device { get; private set; }
        public DepthStencilView DepthStencilView { get; private set; }
        public Color4 ClearColor { get; private set; }
        public TextureCache TextureCache { get; private set; }
        internal bool Started { get; private set; }
        internal int TargetWidth { get; private set; }
        internal int TargetHeight { get; private set; }

        #endregion

        #region Methods

        public void Dispose()
        {
            DisposeD3DResources();
        }

        public void FillSource()
        {
            if (RdpDetectionTimer.IsRemoteDesktop)
            {
                FillSourceRDP();
                return;
            }

            try
            {
                Direct3D10Renderer.Instance._swapChain.Present(0, PresentFlags.None);

                // Due to lazy initialization, another thread might have disposed the render target
                // before we could rebind it. In that case, we just do nothing
                if (_dx9Texture == null) return;

                Direct3D10Renderer.Instance._dx9Device.TestCooperativeLevel();

                // Take a lock the prevent another thread from destroying the DX9 resource 
                lock (_syncRoot)
                {
                    Direct3D10Renderer.Instance._dx9Device.BeginScene();

                    // Get back-buffer.
                    using (var surface = _dx9Texture.GetSurfaceLevel(0))
                    {
                        _d3dImage.Lock();
                        // The D3DImage must be locked while its back buffer and dirty rect are
                        // set. The dirty rect covers the whole image so the full frame is
                        // recomposed.
                        _d3dImage.SetBackBuffer(D3DResourceType.IDirect3DSurface9, surface.NativePointer);
                        _d3dImage.AddDirtyRect(new Int32Rect(0, 0, _d3dImage.PixelWidth, _d3dImage.PixelHeight));
                        _d3dImage.Unlock();
                    }

                    Direct3D10Renderer.Instance._dx9Device.EndScene();

                    // Reassigning Source switches back from the remote-desktop bitmap once the
                    // session is local again.
                    _image.Source = _d3dImage;
                }
            }
            catch (Exception ex)
            {
                Direct3D10Renderer.Instance.HandleRenderFailedCallback(ex);
            }
        }

        public unsafe void FillSourceRDP()
        {
            try
            {
                Direct3D10Renderer.Instance._swapChain.Present(0, PresentFlags.None);

                // Due to lazy initialization, another thread might have disposed the render target
                // before we could rebind it. In that case, we just do nothing
                if (_dx9Texture == null) return;

                Direct3D10Renderer.Instance._dx9Device.TestCooperativeLevel();

                // Take a lock the prevent another thread from destroying the DX9 resource 
                lock (_syncRoot)
                {
                    Direct3D10Renderer.Instance._dx9Device.BeginScene();

                    // RDP! 
                    // Fill a WPF WriteableBitmap by copying the render target bits. 
                    var writeableBitmap = _image.Source as WriteableBitmap;
                    // The current bitmap is reused only while its size matches the targets. The
                    // first remote frame always allocates one, because Source still holds the
                    // D3DImage then.
                    if (writeableBitmap == null || writeableBitmap.PixelWidth != TargetWidth || writeableBitmap.PixelHeight != TargetHeight)
                    {
                        writeableBitmap = BitmapFactory.New(TargetWidth, TargetHeight);
                    }

                    writeableBitmap.Lock();

                    // Copy RenderTarget bits into OffScreenTargetCopy
                    using (var surface = _dx9Texture.GetSurfaceLevel(0))
                    {
                        // A default-pool render target cannot be locked, so its pixels go first
                        // into the system-memory surface. Both surfaces are built from the colour
                        // texture's size and A8R8G8B8, which this copy relies on.
                        Direct3D10Renderer.Instance._dx9Device.GetRenderTargetData(surface, _dx9BackBufferCopySurface);

                        // Get bits pointer from the offscreen surface
                        var rect = _dx9BackBufferCopySurface.LockRectangle(LockFlags.ReadOnly);
                        IntPtr pBits = rect.DataPointer;
                        int memoryOffset = 0;
                        var bmpPtr = (int*)writeableBitmap.BackBuffer.ToPointer();
                        var rectDataPtr = (int*)pBits.ToPointer();
                        // Rect.Pitch is in bytes and may be larger than Width * 4 because of row
                        // padding, so it is turned into an int stride and each row is copied on
                        // its own. For example, width 100 with pitch 512 reads source rows 128
                        // ints apart but writes them 100 ints apart.
                        int pitch = rect.Pitch / 4;

                        for (int i = 0; i < TargetHeight; i++)
                        {
                            var src = rectDataPtr + i * pitch;
                            NativeMethods.CopyUnmanagedMemory(src, bmpPtr + memoryOffset, TargetWidth);
                            // Destination rows are packed at exactly TargetWidth ints, so the
                            // bitmap's back buffer is taken to have a stride of TargetWidth * 4
                            // bytes.
                            memoryOffset += TargetWidth;
                        }

                        _dx9BackBufferCopySurface.UnlockRectangle();
                    }

                    Direct3D10Renderer.Instance._dx9Device.EndScene();

                    // The dirty rect must be added before Unlock for WPF to pick up the copied
                    // pixels.
                    writeableBitmap.AddDirtyRect(new Int32Rect(0, 0, TargetWidth, TargetHeight));
                    writeableBitmap.Unlock();

                    // Assign 
                    _image.Source = writeableBitmap;
                }
            }
            catch (Exception ex)
            {
                Direct3D10Renderer.Instance.HandleRenderFailedCallback(ex);
            }
        }

        internal void StartD3DIfNotStarted(int width, int height, EventHandler<DXErrorEventArgs> initializationFailedHandler, EventHandler<DXErrorEventArgs> renderingFailedHandler)
        {
            lock (_syncRoot)
            {
                // Checked under the lock so concurrent callers start the renderer and create
                // targets only once.
                if (Started) return;

                Direct3D10Renderer.StartD3D(width, height, initializationFailedHandler);

                // The device must be set before CreateAndBindTargets, which throws when it is
                // null.
                D3D10Device = Direct3D10Renderer.Instance._d3d10Device;

                CreateAndBindTargets(width, height);
                TextureCache = new TextureCache();

                Started = true;
            }
        }

        internal void DisposeD3DResources()
        {
            lock (_syncRoot)
            {
                // Returns early when not started, so Dispose may run more than once or before
                // start.
                if (!Started) return;

                // Dispose DX10 stuff in correct dependency order
                Disposer.RemoveAndDispose(ColorTargetView);
                Disposer.RemoveAndDispose(_colorTexture);
                Disposer.RemoveAndDispose(DepthStencilView);
                Disposer.RemoveAndDispose(_depthTexture);
                Disposer.RemoveAndDispose(TextureCache);

                Disposer.RemoveAndDispose(_dx9Texture);
                Disposer.RemoveAndDispose(_dx9BackBufferCopySurface);

                // A null colour texture is what AliasDx10Texture checks to decide whether to
                // rebuild the targets.
                _colorTexture = null;
                Started = false;
            }
        }

        internal void CreateAndBindTargets(int width, int height)
        {
            // Sizes are stored before anything is created so AliasDx10Texture can rebuild at the
            // last size after a dispose.
            TargetWidth = width;
            TargetHeight = height;

            // Old targets are released before new ones are made, so a resize never holds both
            // sets.
            Disposer.RemoveAndDispose(ColorTargetView);
            Disposer.RemoveAndDispose(_colorTexture);
            Disposer.RemoveAndDispose(_depthTexture);
            Disposer.RemoveAndDispose(DepthStencilView);

            // Render target is what we're rendering with D3D10.
            // Resource used is the DX10/DX9 shared handle: http://msdn.microsoft.com/en-us/library/bb219800.aspx
            _colorTexture = null;

            // Texture must be written to by D3D 10 and shared DX9 textures must have 32 bit alpha - 
            // hence B8G8R8A8_UNorm. This "must" be used as it'll interop with WPF.
            // http://msdn.microsoft.com/ro-ro/library/windows/desktop/ff471324%28v=vs.85%29.aspx#Surface_Format_Rules
            // MSDN: DX9 shared handles can only have one mip-map level, so this must be one.
            const BindFlags renderTargetBindFlags = BindFlags.RenderTarget | BindFlags.ShaderResource;

            Texture2DDescription colorDescriptor = new Texture2DDescription
            {
                BindFlags = renderTargetBindFlags,                                        // DX9 must be able to read as shader resource
                Format = Format.B8G8R8A8_UNorm,
                Width = width,
                Height = height,
                MipLevels = 1,
                SampleDescription = new SampleDescription(1, 0),
                Usage = ResourceUsage.Default,
                OptionFlags = ResourceOptionFlags.Shared,                         // Shareable with DirectX 9 via handle
                CpuAccessFlags = CpuAccessFlags.None,
                ArraySize = 1
            };

            // Depth/stencil surface: depth is used to prevent pixels being rasterized multiple times, and from being occluded when they're fragment shaded.
            // http://msdn.microsoft.com/ro-ro/library/windows/desktop/bb205074%28v=vs.85%29.aspx#Stencil_Buffer
            var depthDescriptor = colorDescriptor;
            // Copying the colour descriptor keeps the depth buffer at the same size and sample
            // count, which it must have to be bound with the colour target.
            depthDescriptor.Format = Format.D32_Float_S8X24_UInt;
            depthDescriptor.BindFlags = BindFlags.DepthStencil;

            // Make sure there's a device, if something goes wrong we throw an InvalidOperationException with info about what failed so the problem is in scichart land
            if (D3D10Device == null) throw new InvalidOperationException();

            _colorTexture = new Texture2D(D3D10Device, colorDescriptor);
            ColorTargetView = new RenderTargetView(D3D10Device, _colorTexture);

            _depthTexture = new Texture2D(D3D10Device, depthDescriptor);
            DepthStencilView = new DepthStencilView(D3D10Device, _depthTexture);
            // Every create or resize re-aliases, so the DX9 texture always refers to the current
            // colour texture.
            AliasDx10Texture();
        }

        private void AliasDx10Texture()
        {
            // CreateAndBindTargets ends by calling this method again with a non-null texture, so
            // the rebuild recurses only one level.
            if (_colorTexture == null)
            {
                // createAndBindTargets may be in the process of creating D3D10 resource as we speak.
                // If this is the case, we still need do proceed.

                // Zero sized resources are not allowed, so we need to ignore any attempts to recreate zero sized texture.
                if (TargetWidth <= 0 || TargetHeight <= 0)
                {
                    throw new InvalidOperationException("Attempted to recreate textures, but TargetWidth or TargetHeight is zero");
                }

                // Attempting to recreate resource with same size, if this does not work 
                // there is something very wrong with the resource and we throw.
                CreateAndBindTargets(TargetWidth, TargetHeight);
                if (_colorTexture == null)
                {
                    throw new InvalidOperationException("Failed to recreate ColorTexture");
                }
            }

            lock (_syncRoot)
            using (var resource = _colorTexture.QueryInterface<Resource>())
            {
                // Each alias gets a fresh shared handle, so the DX9 view of the old texture is
                // released first.
                Disposer.RemoveAndDispose(_dx9Texture);

                // Re-alias DX10 texture as DX9 for use with WPF
                IntPtr handle = resource.SharedHandle;
                var device = Direct3D10Renderer.Instance._dx9Device;

                // Passing a non-zero shared handle opens the D3D10 colour texture's memory instead
                // of allocating new memory. One level and A8R8G8B8 must match the shared texture's
                // MipLevels 1 and B8G8R8A8 layout.
                _dx9Texture = new Texture(Direct3D10Renderer.Instance._dx9Device,
                    _colorTexture.Description.Width,
                    _colorTexture.Description.Height, 1,
                    Usage.RenderTarget,
                    SharpDX.Direct3D9.Format.A8R8G8B8, Pool.Default,
                    ref handle);

                using (var dx9Surface = _dx9Texture.GetSurfaceLevel(0))
                {
                    Direct3D10Renderer.Instance._dx9Device.SetRenderTarget(0, dx9Surface);
                }

                // This buffer is for remote desktop only. 
                // Create an offscreen-plain surface to which we will be writing the contents 
                // of the render target. 
                Disposer.RemoveAndDispose(_dx9BackBufferCopySurface);
                _dx9BackBufferCopySurface = Surface.CreateOffscreenPlain(device,
                    _colorTexture.Description.Width,
                    _colorTexture.Description.Height,
                    SharpDX.Direct3D9.Format.A8R8G8B8, Pool.SystemMemory);
            }
        }

        #endregion

        #region Event handlers

        private void OnIsFrontBufferAvailableChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                // A front-buffer change re-aliases the shared texture and redraws. Failures go to
                // the render-failed callback instead of escaping the WPF event.
                AliasDx10Texture();
                FillSource();
            }
            catch (Exception ex)
            {
                Direct3D10Renderer.Instance.HandleRenderFailedCallback(ex);
            }
        }

        #endregion
    }
}
