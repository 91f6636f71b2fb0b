/*
 * Turns a WPF FrameworkElement into a Direct3D 10 shader resource so it can be drawn as a sprite.
 * The constructor lays the element out at unbounded size to learn its pixel size. GetTexture first
 * asks the Direct3D10Image's shared TextureCache for a texture for that element. On a miss it
 * renders the element to a bitmap, PNG-encodes it, loads it as a Texture2D and stores it in the
 * cache. The resulting ShaderResourceView is kept per sprite, so later calls return it directly.
 */
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Quasalia.Controls.SciChart.Rendering.Common;
using Quasalia.Controls.ValvoLor.Common;
using Quasalia.Controls.ValvoLor.Context.D3D10;
using SharpDX.Direct3D10;

namespace Quasalia.Controls.ValvoLor.Rendering
{
    internal class Sprite2D : ISprite2D
    {
        private ShaderResourceView _cachedTexture;
        private readonly FrameworkElement _frameworkElement;
        private readonly Direct3D10Image _direct3D10Image;
        private long _iFrameIndex;
        private Texture2D _texture;
        private int _width;
        private int _height;

        public Sprite2D(FrameworkElement fe, Direct3D10Image direct3D10Image, long frameIndex)
        {
            _frameworkElement = fe;
            _direct3D10Image = direct3D10Image;
            _iFrameIndex = frameIndex;
            _frameworkElement.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            _frameworkElement.Arrange(new Rect(new Point(0,0), _frameworkElement.DesiredSize));
            // The desired size is truncated, so an element measuring 40.7 by 20.2 becomes a 40 by
            // 20 sprite.
            _width = (int) _frameworkElement.DesiredSize.Width;
            _height = (int) _frameworkElement.DesiredSize.Height;
        }
        

        public float Width
        {
            get { return _width; }
        }

        public float Height
        {
            get { return _height; }
        }
        
        public void Dispose()
        {
            // Only the view is released here; the Texture2D stays in the TextureCache, which
            // disposes it.
            Disposer.RemoveAndDispose(ref _cachedTexture);
        }

        internal ShaderResourceView GetTexture()
        {
            if (_cachedTexture != null)
            {
                return _cachedTexture;
            }
            // On a hit, the width and height stored in the cache overwrite the ones measured in
            // the constructor.
            if (!_direct3D10Image.TextureCache.GetTextureForFrameworkElement(_frameworkElement, _iFrameIndex, out _width, out _height, out _texture))
            {
                _frameworkElement.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                _frameworkElement.Arrange(new Rect(new Point(0, 0), _frameworkElement.DesiredSize));
                _width = (int) _frameworkElement.DesiredSize.Width;
                _height = (int) _frameworkElement.DesiredSize.Height;
                var bmp = new RenderTargetBitmap((int) Width, (int) Height, 96, 96, PixelFormats.Pbgra32);
                bmp.Render(_frameworkElement);
                var encoder = new PngBitmapEncoder();
                var stream = new MemoryStream();
                encoder.Frames.Add(BitmapFrame.Create(bmp));
                encoder.Save(stream);
                var pngBytes = new byte[stream.Length];
                stream.Position = 0;
                stream.Read(pngBytes, 0, pngBytes.Length);
                _texture = Texture2D.FromMemory<Texture2D>(_direct3D10Image.D3D10Device, pngBytes);
                // The size given to the cache counts four bytes per pixel, so a 40 by 20 bitmap
                // adds 3200 bytes toward the cache's memory limit.
                _direct3D10Image.TextureCache.AddTextureForFrameworkElement(_frameworkElement, _texture, bmp.PixelWidth*bmp.PixelHeight*4, _iFrameIndex, _width, _height);
            }
            _cachedTexture = new ShaderResourceView(_direct3D10Image.D3D10Device, _texture);
            return _cachedTexture;
        }


    }
}
