namespace Quasalia.Controls.ValvoLor.Wpf
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Shapes;
    using Quasalia.Controls.SciChart.Rendering.Common;
    using SharpDX.Direct3D10;

    /// <summary>
    /// <see cref="IBrush2D"/> implementation that maps to directx textures.
    /// </summary>
    internal class PathEditor : IBrush2D
    {
        private readonly IRenderContext2D renderContext;
        private readonly Brush brush;
        private readonly ImageScope imageScope;
        private ShaderResourceView resourceView;
        private Size lastViewSize = Size.Empty;
        private TextureMappingMode mappingMode;
        
        private bool isTransparent;

        /// <summary>
        /// Instantiate a new instance of the <see cref="PathEditor"/> class.
        /// </summary>
        /// <param name="renderContext">Render context 2D instance.</param>
        /// <param name="brush">System.Windows brush.</param>
        /// <param name="imageScope">SciChart Image cache.</param>
        /// <param name="mappingMode">Texture mapping mode used.</param>
        public PathEditor(IRenderContext2D renderContext, Brush brush, ImageScope imageScope, TextureMappingMode mappingMode)
        {
            MappingMode = mappingMode;
            // Only zero brush opacity or a solid colour with zero alpha count as transparent.
            // Other brushes count as not transparent, whatever their content.
            IsTransparent = brush.Opacity == 0d || (brush is SolidColorBrush && ((SolidColorBrush)brush).Color.A == 0);
            this.renderContext = renderContext;
            this.brush = brush;
            this.imageScope = imageScope;
        }

        /// <summary>
        /// Gets a value indicating the texture mapping mode.
        /// </summary>
        public TextureMappingMode MappingMode
        {
            get { return mappingMode; }
            private set { mappingMode = value; }
        }

        /// <summary>
        /// Gets the color of the brush. Not supported for texture brushes.
        /// </summary>
        public Color Color
        {
            // A texture brush has no single colour, so these members throw instead of returning a
            // value.
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Gets the brush colorcode. Not supported for texture brushes.
        /// </summary>
        public int ColorCode
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Gets a value indicating whether alpha blend is enabled. Not supported for texture brushes.
        /// </summary>
        public bool AlphaBlend
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Gets a value indicating whether the brush is transparent.
        /// </summary>
        public bool IsTransparent
        {
            get { return isTransparent; }
            private set { isTransparent = value; }
        }

        /// <summary>
        /// Releases unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            if (resourceView != null)
            {
                resourceView.Dispose();
                resourceView = null;
            }
        }

        /// <summary>
        /// Returns a resource view encapsulating the brush information.
        /// </summary>
        /// <param name="viewSize">The size of the view.</param>
        /// <param name="rowData">The key used for the texture cache.</param>
        /// <returns>The shader resource view of the brush texture.</returns>
        public ShaderResourceView ViewReference(Size viewSize, int rowData)
        {
            // The image scope must be started before its cache and device are used.
            if (!imageScope.Started)
            {
                throw new InvalidOperationException();
            }
            // The texture is rebuilt only when there is no view yet, or when the view size changed
            // outside Stretch mode. Under Stretch the first texture is reused at any size.
            if (resourceView == null || (lastViewSize != viewSize && MappingMode != TextureMappingMode.Stretch))
            {
                // Cached textures are looked up by view size, brush and rowData together.
                Texture2D textureNative = imageScope.TextureCache.ViewReference(viewSize, brush, rowData);
                if (textureNative == null)
                {
                    // The brush fills a rectangle the size of the view, so tiles and gradients are
                    // laid out for that size before rendering.
                    Rectangle rct = new Rectangle();
                    rct.Width = viewSize.Width;
                    rct.Height = viewSize.Height;
                    rct.Fill = brush;
                    rct.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    rct.Arrange(new Rect(new Point(0, 0), rct.DesiredSize));
                    // The bitmap size is truncated to whole pixels at 96 DPI, e.g. 200.6 becomes
                    // 200.
                    RenderTargetBitmap bmpRender = new RenderTargetBitmap((int)viewSize.Width, (int)viewSize.Height, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
                    bmpRender.Render(rct);
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    MemoryStream stream = new MemoryStream();
                    encoder.Frames.Add(BitmapFrame.Create(bmpRender));
                    encoder.Save(stream);
                    byte[] bytes = new byte[stream.Length];
                    stream.Position = 0;
                    stream.Read(bytes, 0, bytes.Length);
                    textureNative = SharpDX.Direct3D10.Resource.FromMemory<Texture2D>((Device)this.imageScope.D3D10Device, bytes);
                    // The cache entry size is in bytes, four per Pbgra32 pixel.
                    imageScope.TextureCache.ViewReference(viewSize, brush, textureNative, bmpRender.PixelHeight*bmpRender.PixelWidth*4, rowData);
                }
                if (resourceView != null)
                {
                    resourceView.Dispose();
                }
                resourceView = new ShaderResourceView((Device)imageScope.D3D10Device, textureNative);
                // The size is kept so the next call can tell whether the view size changed.
                lastViewSize = viewSize;
            }
            return resourceView;
        }
    }
}
