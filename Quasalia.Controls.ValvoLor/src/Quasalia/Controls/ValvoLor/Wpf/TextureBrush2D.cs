/*
 * Turns any WPF Brush into a Direct3D 10 texture for 2D drawing. CopyBuilder looks the brush up in
 * the render surface's texture cache by size and id. On a miss it fills a WPF Rectangle of that
 * size with the brush, renders it to a bitmap, PNG-encodes it, loads the bytes as a texture and
 * caches the result. The shader resource view is kept, and it is rebuilt when none exists, or when
 * the size changes and MappingMode is not NoTiling. Color, ColorCode and AlphaBlend throw
 * NotSupportedException when read.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Quasalia.Controls.SciChart.Rendering.Common;
using SharpDX.Direct3D10;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal class TextureBrush2D : IBrush2D
    {
        private readonly IRenderContext2D renderContext;
        private readonly Brush brush;
        private readonly RegistryType renderSurface;
        private ShaderResourceView shaderResourceView;
        private Size textureSize = Size.Empty;
        private TextureMappingMode mappingMode;
        private bool isTransparent;
        public TextureBrush2D(IRenderContext2D renderContext, Brush brush, RegistryType renderSurface, TextureMappingMode mappingMode)
        {
            MappingMode = mappingMode;
            // Marked transparent only for a brush opacity of zero or a solid brush with zero
            // alpha; other brush types are not marked transparent here.
            IsTransparent = brush.Opacity == 0.0 || (brush is SolidColorBrush && ((SolidColorBrush)brush).Color.A == 0);
            this.renderContext = renderContext;
            this.brush = brush;
            this.renderSurface = renderSurface;
        }
        public TextureMappingMode MappingMode
        {
            get
            {
                return mappingMode;
            }
            private set
            {
                mappingMode = value;
            }
        }
        public Color Color
        {
            get
            {
                throw new NotSupportedException();
            }
        }
        public int ColorCode
        {
            get
            {
                throw new NotSupportedException();
            }
        }
        public bool AlphaBlend
        {
            get
            {
                throw new NotSupportedException();
            }
        }
        public bool IsTransparent
        {
            get
            {
                return isTransparent;
            }
            private set
            {
                isTransparent = value;
            }
        }
        /// <summary>
        /// Releases only the view and nulls it, so a later CopyBuilder creates a new one.
        /// </summary>
        public void Dispose()
        {
            if (shaderResourceView != null)
            {
                shaderResourceView.Dispose();
                shaderResourceView = null;
            }
        }
        public ShaderResourceView CopyBuilder(Size size, int textureId)
        {
            // Throws unless renderSurface.Started is true.
            if (!renderSurface.Started)
            {
                throw new InvalidOperationException();
            }
            // With NoTiling the first view is reused for any later size. Otherwise a new size,
            // such as 100×20 after 50×20, fetches or builds another texture.
            if (shaderResourceView == null || (textureSize != size && MappingMode != TextureMappingMode.NoTiling))
            {
                Texture2D texture = renderSurface.TextureCache.CopyBuilder(size, brush, textureId);
                if (texture == null)
                {
                    // A Rectangle filled with the brush gives WPF something to render at the
                    // requested size; Measure and Arrange lay it out first.
                    Rectangle rectangle = new Rectangle { Width = size.Width, Height = size.Height };
                    rectangle.Fill = brush;
                    rectangle.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                    rectangle.Arrange(new Rect(new Point(0, 0), rectangle.DesiredSize));

                    // The size is truncated to whole pixels at 96 DPI, so a width of 50.6 gives a
                    // 50-pixel texture.
                    RenderTargetBitmap bitmap = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96, 96, PixelFormats.Pbgra32);
                    bitmap.Render(rectangle);

                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    MemoryStream stream = new System.IO.MemoryStream();

                    encoder.Frames.Add(BitmapFrame.Create(bitmap));
                    encoder.Save(stream);

                    byte[] bytes = new byte[stream.Length];
                    stream.Position = 0;
                    int bytesRead = stream.Read(bytes, 0, bytes.Length);
                    texture = Resource.FromMemory<Texture2D>(renderSurface.D3D10Device, bytes);
                    // The cache entry records four bytes per pixel, so 50 × 20 gives 4000.
                    renderSurface.TextureCache.CopyBuilder(size, brush, texture, bitmap.PixelHeight * bitmap.PixelWidth * 4, textureId);
                }
                // The previous view is released before it is replaced; the texture behind it
                // belongs to the cache.
                if (shaderResourceView != null)
                {
                    shaderResourceView.Dispose();
                }
                shaderResourceView = new ShaderResourceView(renderSurface.D3D10Device, texture);
                textureSize = size;
            }
            return shaderResourceView;
        }
    }
}
