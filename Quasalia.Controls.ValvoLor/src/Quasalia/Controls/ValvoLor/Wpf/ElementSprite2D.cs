/*
 * Turns a WPF FrameworkElement into a Direct3D 10 shader resource view so it can be drawn as a
 * sprite. GetShaderResourceView first asks the render surface's texture cache for a texture under
 * elementId. On a miss it lays out the element, renders it to a bitmap, encodes the bitmap as PNG,
 * loads that as a texture and stores it in the cache. The view is created once and reused. Width
 * and Height stay 0 until the view has first been requested.
 */
using System;
using System.IO;
using System.Windows.Media;
using SharpDX.Direct3D10;
using System.Windows.Media.Imaging;
using System.Windows;
using Quasalia.Controls.SciChart.Rendering.Common;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal class ElementSprite2D : ISprite2D
    {
        private ShaderResourceView shaderResourceView;
        private FrameworkElement element;
        private readonly RegistryType renderSurface;
        private long elementId;
        private Texture2D texture;
        private int width;
        private int height;
        public ElementSprite2D(FrameworkElement element, RegistryType renderSurface, long elementId)
        {
            this.element = element;
            this.renderSurface = renderSurface;
            this.elementId = elementId;
        }

        public float Width
        {
            get
            {
                return width;
            }
        }
        public float Height
        {
            get
            {
                return height;
            }
        }

        public void Dispose()
        {
            // Only the view is released here; the texture was either taken from or handed to the
            // texture cache.
            if (shaderResourceView != null)
                shaderResourceView.Dispose();
        }
        internal ShaderResourceView GetShaderResourceView()
        {
            if (shaderResourceView != null)
            {
                return shaderResourceView;
            }
            if (!renderSurface.TextureCache.CopyBuilder(element, elementId, out width, out height, out texture))
            {
                // Work out the actual size of the label control
                element.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                element.Arrange(new Rect(new Point(0, 0), element.DesiredSize));
                width = (int)element.DesiredSize.Width;
                height = (int)element.DesiredSize.Height;

                // Rendering at 96 DPI gives one pixel per device-independent unit, so the bitmap
                // matches the truncated width and height.
                RenderTargetBitmap bitmap = new RenderTargetBitmap((int)Width, (int)Height, 96, 96, PixelFormats.Pbgra32);
                bitmap.Render(element);

                PngBitmapEncoder encoder = new PngBitmapEncoder();
                MemoryStream stream = new System.IO.MemoryStream();

                encoder.Frames.Add(BitmapFrame.Create(bitmap));
                encoder.Save(stream);

                byte[] bytes = new byte[stream.Length];
                stream.Position = 0;
                int bytesRead = stream.Read(bytes, 0, bytes.Length);
                texture = Resource.FromMemory<Texture2D>(renderSurface.D3D10Device, bytes);
                // The byte count given to the cache is four bytes per pixel, so a 40 by 20 bitmap
                // gives 3200.
                renderSurface.TextureCache.CopyBuilder(element, texture, bitmap.PixelWidth * bitmap.PixelHeight * 4, elementId, width, height);
            }
            shaderResourceView = new ShaderResourceView(renderSurface.D3D10Device, texture);
            return shaderResourceView;
        }
    }
}
