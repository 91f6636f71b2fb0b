/*
 * Renders Direct3D 10 output into an Image through a WPF D3DImage. Start takes the D3D10 device
 * from PathSet.Instance and builds a shared color texture, a depth-stencil buffer, a Direct3D 9
 * texture over the same shared surface, and a fresh texture cache. Callers draw into
 * ColorTargetView and DepthStencilView, then call Present, which flushes the device and hands the
 * D3D9 surface to the D3DImage as its back buffer. Stop, also reached through Dispose, releases
 * those resources and queues the Image source to be cleared. Start and Stop serialize on one lock,
 * and a repeated Start or Stop is a no-op.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;

using Quasalia.Controls.SciChart.Wpf;
using Quasalia.Controls.ValvoLor.Common;
using Quasalia.Controls.ValvoLor.Wpf;

using SharpDX;
using SharpDX.Direct3D10;
using D3D9 = SharpDX.Direct3D9;
using DXGI = SharpDX.DXGI;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal class D3DImageRenderTarget : IDisposable
    {
        /// <summary>
        /// Shared by Start and Stop, so Started is read and changed under one lock and a start
        /// cannot interleave with a teardown.
        /// </summary>
        private readonly object syncRoot = new object();
        private readonly Image image;
        private Texture2D colorTexture;
        private Texture2D depthTexture;

        private readonly D3DImage d3dImage;
        /// <summary>
        /// A Direct3D 9 view of colorTexture's memory, opened from its shared handle, because
        /// D3DImage accepts only a Direct3D 9 surface.
        /// </summary>
        private D3D9.Texture sharedTexture;

        private RenderTargetView colorTargetView;
        private Device1 d3d10Device;

        private DepthStencilView depthStencilView;
        private Color4 clearColor;

        private RenderTextureCache textureCache;

        private bool started;
        private int targetWidth;
        private int targetHeight;

        internal D3DImageRenderTarget(Image image)
        {
            BuilderInfo.CopyBuilder(image, SymbolList.CopyBuilder(2162));

            d3dImage = new D3DImage();
            this.image = image;
            this.image.Source = d3dImage;
            // All components are zero, which is black with zero alpha.
            ClearColor = new Color4(0.0f, 0.0f, 0.0f, 0.0f);
        }

        public RenderTargetView ColorTargetView { get { return colorTargetView; } private set { colorTargetView = value; } }

        public Device1 D3D10Device { get { return d3d10Device; } private set { d3d10Device = value; } }

        public DepthStencilView DepthStencilView { get { return depthStencilView; } private set { depthStencilView = value; } }

        public Color4 ClearColor { get { return clearColor; } private set { clearColor = value; } }

        public RenderTextureCache TextureCache { get { return textureCache; } private set { textureCache = value; } }

        internal bool Started { get { return started; } private set { started = value; } }

        internal int TargetWidth { get { return targetWidth; } private set { targetWidth = value; } }

        internal int TargetHeight { get { return targetHeight; } private set { targetHeight = value; } }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// D3D10Device is assigned only in Start, so Present must follow Start. Flushing submits
        /// the queued D3D10 commands before WPF reads the shared surface.
        /// </summary>
        public void Present()
        {
            // Flush the D3D10 device and hand the shared surface to the D3DImage
            D3D10Device.Flush();

            // After Stop, sharedTexture is null, so Present only flushes and returns.
            if (sharedTexture == null)
                return;

            using (D3D9.Surface temp = sharedTexture.GetSurfaceLevel(0))
            {
                // SetBackBuffer and AddDirtyRect must run between Lock and Unlock. The dirty
                // rectangle covers the whole back buffer, so WPF recomposes every pixel.
                d3dImage.Lock();
                d3dImage.SetBackBuffer(D3DResourceType.IDirect3DSurface9, temp.NativePointer);
                d3dImage.AddDirtyRect(new Int32Rect(0, 0, d3dImage.PixelWidth, d3dImage.PixelHeight));
                d3dImage.Unlock();
            }

            // Sets the source again because a Stop may have queued ClearImageSource, which nulls
            // it.
            image.Source = d3dImage;
        }

        internal void Start(int width, int height)
        {
            bool shouldReturn = false;

            try
            {
                // shouldReturn becomes true only once the lock is actually taken, so the finally
                // block exits only a lock that is held.
                Monitor.Enter(syncRoot, ref shouldReturn);

                // If we are already started, we just return.
                if (Started)
                    return;

                // Set up the device, then create the render targets.
                PathSet.JoinControl(width, height);
                // CreateRenderTargets below throws InvalidOperationException if this device is
                // null.
                D3D10Device = PathSet.Instance.cx;

                CreateRenderTargets(width, height);

                // Each start gets a new cache, and Stop disposes it.
                TextureCache = new RenderTextureCache();

                // Done, will start rendering next
                Started = true;
            }
            finally
            {
                if (shouldReturn)
                    Monitor.Exit(syncRoot);
            }
        }

        // Releases our resources.
        internal void Stop()
        {
            // Clearing the Image source is queued on the Image's dispatcher and runs later.
            // D3D10Device stays assigned, which is why Present after Stop can still flush.
            lock (syncRoot)
            {
                if (!Started)
                    return;

                image.Dispatcher.BeginInvoke(new Action(ClearImageSource));

                // Dispose of our resources
                Disposer.RemoveAndDispose(ColorTargetView);
                Disposer.RemoveAndDispose(colorTexture);
                Disposer.RemoveAndDispose(DepthStencilView);
                Disposer.RemoveAndDispose(depthTexture);

                Disposer.RemoveAndDispose(sharedTexture);

                // Nulling these fields makes a later Present return early and stops
                // CreateSharedTexture from disposing sharedTexture a second time.
                colorTexture = null;
                depthTexture = null;
                sharedTexture = null;

                TextureCache.Dispose();

                Started = false;
            }
        }

        // Creates the shared color texture, the depth buffer and the D3D9 texture that shares the color texture.
        internal void CreateRenderTargets(int width, int height)
        {
            // We store width and height of the target here
            TargetWidth = width;
            // The current views and textures are released first, so calling this again with a new
            // size replaces the targets.
            TargetHeight = height;

            // Release the references if they exist
            Disposer.RemoveAndDispose(ColorTargetView);
            Disposer.RemoveAndDispose(colorTexture);
            Disposer.RemoveAndDispose(DepthStencilView);
            Disposer.RemoveAndDispose(depthTexture);

            colorTexture = null;
            depthTexture = null;

            // Single-sampled, with one mip level, usable both as a render target and as a shader
            // input. The Shared option is what lets CreateSharedTexture open it from Direct3D 9,
            // and B8G8R8A8 has the same byte layout as D3D9 A8R8G8B8.
            Texture2DDescription texDescription = new Texture2DDescription()
            {
                BindFlags = BindFlags.ShaderResource | BindFlags.RenderTarget,
                Format = DXGI.Format.B8G8R8A8_UNorm,
                Width = width,
                Height = height,
                MipLevels = 1,
                SampleDescription = new DXGI.SampleDescription(1, 0),
                Usage = ResourceUsage.Default,
                OptionFlags = ResourceOptionFlags.Shared,
                CpuAccessFlags = CpuAccessFlags.None,
                ArraySize = 1
            };

            // Create the shared color texture
            if (D3D10Device == null)
                throw new InvalidOperationException();

            colorTexture = new Texture2D(D3D10Device, texDescription);

            ColorTargetView = new RenderTargetView(D3D10Device, colorTexture);

            // The depth buffer uses the same size with a depth-stencil format
            Texture2DDescription desc = texDescription;
            // The depth buffer copies the color description, so it has the same width, height and
            // sample count and can be bound alongside the color view. Its format holds 32-bit
            // float depth plus 8 bits of stencil.
            desc.Format = DXGI.Format.D32_Float_S8X24_UInt;
            desc.BindFlags = BindFlags.DepthStencil;

            depthTexture = new Texture2D(D3D10Device, desc);
            DepthStencilView = new DepthStencilView(D3D10Device, depthTexture);

            CreateSharedTexture();

        }

        // Creates the D3D9 texture that opens the shared handle of the color texture.
        private void CreateSharedTexture()
        {
            // The DXGI interface exists only to read SharedHandle, and the using block releases
            // that interface, not the texture. Any previous sharedTexture is disposed so that a
            // resize replaces it.
            using (var res = colorTexture.QueryInterface<DXGI.Resource>())
            {
                if (sharedTexture != null)
                    sharedTexture.Dispose();
                IntPtr sharedHandle = res.SharedHandle;
                sharedTexture = new D3D9.Texture(PathSet.Instance._dx9Device, colorTexture.Description.Width, colorTexture.Description.Height, 1, D3D9.Usage.RenderTarget, D3D9.Format.A8R8G8B8, D3D9.Pool.Default, ref sharedHandle);
            }
        }

        /// <summary>
        /// Runs on the Image's dispatcher through the BeginInvoke call in Stop.
        /// </summary>
        private void ClearImageSource()
        {
            image.Source = null;
        }
    }
}
