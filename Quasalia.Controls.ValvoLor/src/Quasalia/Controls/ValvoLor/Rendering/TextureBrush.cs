/*
 * Adapts any WPF Brush to the Direct3D 10 renderer by painting it into a texture the size of the
 * viewport. Color, ColorCode and AlphaBlend throw NotSupportedException, so callers must use
 * GetTexture. GetTexture requires a started Direct3D10Image and reuses textures through the shared
 * TextureCache, keyed by size and brush. Each brush keeps one ShaderResourceView.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Quasalia.Controls.SciChart.Rendering.Common;
using Quasalia.Controls.ValvoLor.Common;
using Quasalia.Controls.ValvoLor.Context.D3D10;
using SharpDX.Direct3D10;

namespace Quasalia.Controls.ValvoLor.Rendering
{
    internal class TextureBrush : IBrush2D
    {
        private readonly IRenderContext2D _renderContext2D;
        private readonly Brush _brush;
        private readonly Direct3D10Image _direct3D10Image;
        private ShaderResourceView _cachedTexture;
        private Size _cachedTextureSize = Size.Empty;

        public TextureMappingMode MappingMode { get; private set; }
        
        public TextureBrush(IRenderContext2D renderContext2D, Brush brush, Direct3D10Image direct3D10Image, TextureMappingMode mappingMode)
        {
            MappingMode = mappingMode;
            // Counts as transparent only when the brush opacity is zero or it is a SolidColorBrush
            // with alpha 0. Gradient and other brushes made of invisible colors still count as
            // visible.
            IsTransparent = brush.Opacity == 0 || (brush is SolidColorBrush && ((SolidColorBrush)brush).Color.A == 0);
            _renderContext2D = renderContext2D;
            _brush = brush;
            _direct3D10Image = direct3D10Image;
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

        public bool IsTransparent { get; private set; }

        public void Dispose()
        {
            if (_cachedTexture != null)
            {
                _cachedTexture.Dispose();
            }
        }

        public ShaderResourceView GetTexture(Size viewportSize, int frameIndex)
        {
            if (!_direct3D10Image.Started)
            {
                // D3D10 Image hasn't yet started!
                throw new InvalidOperationException();
            }

            // The view is rebuilt on first use or when the viewport size changes. In PerDataEntity
            // mode the first texture is kept, whatever size is asked for later.
            if (_cachedTexture == null || (_cachedTextureSize != viewportSize && MappingMode != TextureMappingMode.PerDataEntity))
            {
                var texture = _direct3D10Image.TextureCache.GetTextureForBrush(viewportSize, _brush, frameIndex);

                if (texture == null)
                {
                    // A Rectangle filled with the brush and laid out at exactly the viewport size
                    // gives the brush the area it has to fill.
                    var rect = new Rectangle {Width = viewportSize.Width, Height = viewportSize.Height};
                    rect.Fill = _brush;
                    rect.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    rect.Arrange(new Rect(new Point(0, 0), rect.DesiredSize));
                    // The pixel size truncates the viewport: 200.9 by 100 renders 200 by 100
                    // pixels and is charged 80,000 bytes in the cache.
                    var bmp = new RenderTargetBitmap((int)viewportSize.Width, (int)viewportSize.Height, 96, 96, PixelFormats.Pbgra32);
                    bmp.Render(rect);
                    var encoder = new PngBitmapEncoder();
                    var stream = new MemoryStream();
                    encoder.Frames.Add(BitmapFrame.Create(bmp));
                    encoder.Save(stream);
                    var pngBytes = new byte[stream.Length];
                    stream.Position = 0;
                    stream.Read(pngBytes, 0, pngBytes.Length);
                    texture = Texture2D.FromMemory<Texture2D>(_direct3D10Image.D3D10Device, pngBytes);
                    _direct3D10Image.TextureCache.AddTextureForBrush(viewportSize, _brush, texture, bmp.PixelHeight*bmp.PixelWidth*4, frameIndex);
                }

                // Only the old view is disposed. Its texture belongs to the cache and may still be
                // shared with other brushes that have an equal key.
                if (_cachedTexture != null)
                {
                    _cachedTexture.Dispose();
                }
                _cachedTexture = new ShaderResourceView(_direct3D10Image.D3D10Device, texture);
                _cachedTextureSize = viewportSize;

            }
            return _cachedTexture;
        }

    }
}
