namespace Quasalia.Controls.ValvoLor.Wpf
{
    using System.IO;
    using System.Windows;
    using System.Windows.Media.Imaging;
    using Quasalia.Controls.SciChart.Rendering.Common;
    using SharpDX.Direct3D10;

    /// <summary>
    /// D3D10 Sprite context
    /// </summary>
    internal class SolutionSerializer : ISprite2D
    {
        private  ShaderResourceView resourceView;
        private FrameworkElement element;
        private readonly ImageScope imageScope;
        private long elementKey;
        private Texture2D texture;
        private int width;
        private int height;

        /// <summary>
        /// Instantiate a new instance of the <see cref="SolutionSerializer"/> class.
        /// </summary>
        /// <param name="element">The element to render into the sprite.</param>
        /// <param name="imageScope">The image scope holding the texture cache.</param>
        /// <param name="elementKey">The key used for the texture cache.</param>
        public SolutionSerializer(FrameworkElement element, ImageScope imageScope, long elementKey)
        {
            this.element = element;
            this.imageScope = imageScope;
            this.elementKey = elementKey;
        }

        /// <summary>
        /// Gets the width of the local coordinate frame.
        /// </summary>
        public float Width
        {
            get { return width; }
        }

        /// <summary>
        /// Gets the height of the local coordinate frame.
        /// </summary>
        public float Height
        {
            get { return height; }
        }

        /// <summary>
        /// Releases any resources associated with this object.
        /// </summary>
        public void Dispose()
        {
            // Only the view is released here; the texture was handed to the texture cache.
            if (resourceView != null)
            {
                resourceView.Dispose();
            }
        }
        
        /// <summary>
        /// Builds the view once and returns the same view on later calls.
        /// </summary>
        internal ShaderResourceView ViewReference()
        {
            if (resourceView != null)
            {
                return resourceView;
            }

            // ability to get texture from cache
            if (!imageScope.TextureCache.ViewReference(element, elementKey, out width, out height, out texture))
            {
                // On a cache miss the element is laid out at its natural size and rendered. The
                // result is encoded as PNG and loaded as a texture. Arrange must follow Measure so
                // the element has a layout before Render.
                element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                element.Arrange(new Rect(new Point(0, 0), element.DesiredSize));

                // The size is truncated to whole pixels, e.g. 120.7 becomes 120. At 96 DPI one
                // device-independent unit is one pixel.
                width = (int)element.DesiredSize.Width;
                height = (int)element.DesiredSize.Height;

                RenderTargetBitmap bmpRender = new RenderTargetBitmap((int)Width, (int)Height, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
                
                bmpRender.Render(element);
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                MemoryStream stream = new MemoryStream();
                encoder.Frames.Add(BitmapFrame.Create(bmpRender));
                encoder.Save(stream);
                byte[] bytes = new byte[stream.Length];
                stream.Position = 0;
                stream.Read(bytes, 0, bytes.Length);

                texture = Resource.FromMemory<Texture2D>((Device)imageScope.D3D10Device, bytes);
                
                // The cache entry size is in bytes, four per Pbgra32 pixel, e.g. 100 by 20 gives
                // 8000.
                imageScope.TextureCache.ViewReference(element, texture, bmpRender.PixelWidth * bmpRender.PixelHeight * 4, elementKey, width, height);
            }
            
            // A new view is created even when the texture came from the cache.
            resourceView = new ShaderResourceView((Device)imageScope.D3D10Device, texture);
            return resourceView;
        }
    }
}
