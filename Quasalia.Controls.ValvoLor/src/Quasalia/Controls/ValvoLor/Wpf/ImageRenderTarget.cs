/*
 * Draws Direct3D 10 output into an offscreen BGRA color texture with a matching depth-stencil
 * buffer. It shows the result in a WPF Image by copying that texture to a CPU-readable staging
 * texture and wrapping the mapped bytes in a BitmapSource. Start takes the device from
 * StubDictionary, sizes all textures through Resize and creates a texture cache. Shutdown releases
 * these and queues a clear of the Image source on its dispatcher. Start and Shutdown run under one
 * lock and the Started flag makes repeated calls do nothing, while Resize and UpdateImage take no
 * lock and Resize needs the device set by Start.
 */
using System;
using Quasalia.Controls.SciChart.Wpf;
using Quasalia.Controls.ValvoLor.Common;
using SharpDX;
using SharpDX.Direct3D10;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal class ImageRenderTarget : System.IDisposable
    {
        private readonly System.Windows.Controls.Image image;

        private Texture2D colorTexture;

        private Texture2D stagingTexture;

        private Texture2D depthTexture;

        private RenderTargetView colorTargetView;

        private SharpDX.Direct3D10.Device1 device;

        private DepthStencilView depthStencilView;

        private Color4 clearColor;

        private D3DTextureCache textureCache;

        private readonly object syncRoot = new object();

        private bool started;

        private int targetWidth;

        private int targetHeight;

        internal ImageRenderTarget(System.Windows.Controls.Image image)
        {
            ReferenceQueue.ViewReference(image, QueueLoader.ViewReference(2162));
            this.image = image;

            ClearColor = new Color4(0f, 0f, 0f, 0f);
        }

        public RenderTargetView ColorTargetView
        {
            get { return colorTargetView; }
            private set { colorTargetView = value; }
        }

        public SharpDX.Direct3D10.Device1 D3D10Device
        {
            get { return device; }
            private set { device = value; }
        }

        public DepthStencilView DepthStencilView
        {
            get { return depthStencilView; }
            private set { depthStencilView = value; }
        }

        public Color4 ClearColor
        {
            get { return clearColor; }
            private set { clearColor = value; }
        }

        public D3DTextureCache TextureCache
        {
            get { return textureCache; }
            private set { textureCache = value; }
        }

        internal bool Started
        {
            get { return started; }
            private set { started = value; }
        }

        internal int TargetWidth
        {
            get { return targetWidth; }
            private set { targetWidth = value; }
        }

        internal int TargetHeight
        {
            get { return targetHeight; }
            private set { targetHeight = value; }
        }

        public void Dispose()
        {
            Shutdown();
        }

        /// <summary>
        /// Returns without drawing until Resize has created both textures and the device is set,
        /// and again after Shutdown nulls the textures. It assigns image.Source directly, so it has
        /// to run on the Image's dispatcher thread.
        /// </summary>
        public void UpdateImage()
        {
            if (colorTexture == null)
            {
                return;
            }

            if (stagingTexture == null)
            {
                return;
            }

            if (D3D10Device == null)
            {
                return;
            }

            try
            {
                // The GPU-only color texture cannot be mapped, so its pixels are first copied into
                // the staging texture, which the CPU can read.
                D3D10Device.CopyResource(colorTexture, stagingTexture);
                var mappedData = stagingTexture.Map(0, MapMode.Read, SharpDX.Direct3D10.MapFlags.None);

                var width = Math.Max(TargetWidth, 2);
                var height = Math.Max(TargetHeight, 2);

                // Rows may be padded past width*4 bytes, so the buffer size and stride use the
                // mapped pitch rather than the width.
                var pitch = mappedData.Pitch;
                var bufferSize = pitch * height;

                // Pbgra32 has the same byte order as the B8G8R8A8 color texture; WPF reads its
                // alpha as premultiplied.
                image.Source = System.Windows.Media.Imaging.BitmapSource.Create(
                    width, height, 96, 96, System.Windows.Media.PixelFormats.Pbgra32,
                    null, mappedData.DataPointer, bufferSize, pitch);
            }
            finally
            {
                // Unmap runs even if building the bitmap throws, which frees the staging texture
                // for the next copy.
                stagingTexture.Unmap(0);
            }
        }

        /// <summary>
        /// Monitor.Enter with a lockTaken flag lets the finally block release the lock only if it
        /// was acquired. A second Start while already started does nothing, even with a new size.
        /// </summary>
        internal void Start(int width, int height)
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(syncRoot, ref lockTaken);

                if (Started)
                {
                    return;
                }

                StubDictionary.SearchOptions(width, height);

                D3D10Device = StubDictionary.dy.cv;
                Resize(width, height);

                TextureCache = new D3DTextureCache();

                Started = true;
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(syncRoot);
                }
            }
        }

        internal void Shutdown()
        {
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(syncRoot, ref lockTaken);

                if (!Started)
                {
                    return;
                }

                // Resetting Source is queued on the image's dispatcher, so this method does not
                // touch the Image from the calling thread.
                image.Dispatcher.BeginInvoke(new Action(ClearImageSource));

                Disposer.RemoveAndDispose(ColorTargetView);
                Disposer.RemoveAndDispose(colorTexture);
                Disposer.RemoveAndDispose(DepthStencilView);
                Disposer.RemoveAndDispose(depthTexture);
                // Nulling these makes a later UpdateImage return early instead of using disposed
                // textures.
                colorTexture = null;
                Disposer.RemoveAndDispose(stagingTexture);
                stagingTexture = null;

                TextureCache.Dispose();

                Started = false;
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(syncRoot);
                }
            }
        }

        /// <summary>
        /// Replaces every size-dependent resource: the old views and textures are disposed first,
        /// then new color, staging and depth textures are built from one description.
        /// </summary>
        internal void Resize(int width, int height)
        {
            TargetWidth = width;
            TargetHeight = height;

            Disposer.RemoveAndDispose(ColorTargetView);
            Disposer.RemoveAndDispose(colorTexture);
            colorTexture = null;
            Disposer.RemoveAndDispose(stagingTexture);
            stagingTexture = null;
            Disposer.RemoveAndDispose(DepthStencilView);
            Disposer.RemoveAndDispose(depthTexture);

            const BindFlags colorTextureFlags = BindFlags.RenderTarget | BindFlags.ShaderResource;

            var baseTextureConfig = new Texture2DDescription
            {
                BindFlags = colorTextureFlags,
                Format = SharpDX.DXGI.Format.B8G8R8A8_UNorm,
                Width = width,
                Height = height,
                MipLevels = 1,

                SampleDescription = new SharpDX.DXGI.SampleDescription(1, 0),
                Usage = SharpDX.Direct3D10.ResourceUsage.Default,
                OptionFlags = ResourceOptionFlags.None,
                CpuAccessFlags = CpuAccessFlags.None,
                ArraySize = 1,
            };

            // Texture2DDescription is a struct, so each copy below can be changed without
            // affecting baseTextureConfig.
            var copyTextureConfig = baseTextureConfig;

            const SharpDX.DXGI.Format depthStencilFormat = SharpDX.DXGI.Format.D32_Float_S8X24_UInt;   // 32 bits for depth and 8 bits for the stencil

            const BindFlags depthBufferFlags = BindFlags.DepthStencil;

            var depthTextureConfig = baseTextureConfig;
            depthTextureConfig.Format = depthStencilFormat;
            depthTextureConfig.BindFlags = depthBufferFlags;

            // Map with MapMode.Read needs a staging texture that has CPU read access and no bind
            // flags.
            copyTextureConfig.BindFlags = BindFlags.None;
            copyTextureConfig.Usage = ResourceUsage.Staging;
            copyTextureConfig.CpuAccessFlags = CpuAccessFlags.Read;
            copyTextureConfig.OptionFlags = ResourceOptionFlags.None;

            // Create the buffer textures
            if (D3D10Device == null)
            {
                // Thrown after the old resources are already disposed, which leaves the target
                // with no textures.
                throw new System.InvalidOperationException();
            }

            colorTexture = new Texture2D(D3D10Device, baseTextureConfig);
            stagingTexture = new Texture2D(D3D10Device, copyTextureConfig);

            ColorTargetView = new RenderTargetView(D3D10Device, colorTexture);

            depthTexture = new Texture2D(D3D10Device, depthTextureConfig);
            DepthStencilView = new DepthStencilView(D3D10Device, depthTexture);

            // Refreshes the Image right away so its bitmap matches the new size.
            UpdateImage();
        }

        private void ClearImageSource()
        {
            image.Source = null;
        }
    }
}
