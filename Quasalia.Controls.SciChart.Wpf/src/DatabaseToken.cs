/*
 * Wraps a non-solid WPF brush as a textured brush. Its colour and transparency are read once
 * through DomainHelper at construction, and it turns screen coordinates into indices into the
 * brush's texture pixels. Renderers must fill with it pixel by pixel, since ColorCode throws and
 * AlphaBlend is always true.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    using System;
    using System.Windows;
    using System.Windows.Media;

    using Quasalia.Controls.SciChart.Rendering.Common;

    /// <summary>
    /// Represents a solid or image brush
    /// </summary>
    internal class DatabaseToken : IDisposable, IBrush2D
    {
        private int[] texturePixels;

        private byte[] textureBytes;
        private readonly Brush brush;
        private readonly TextureMappingMode mappingMode;
        private readonly ConditionToken textureCache;

        private Color color;

        private Size textureSize = Size.Empty;
        private bool isTransparent;

        public DatabaseToken(Brush brush, TextureMappingMode mappingMode, ConditionToken textureCache)
        {
            // A null cache is rejected; the brush itself is not checked here.
            if (textureCache == null)
            {
                throw new ArgumentNullException();
            }

            this.IsTransparent = DomainHelper.ViewReference(brush);
            this.textureCache = textureCache;
            this.mappingMode = mappingMode;
            this.brush = brush;
            this.color = DomainHelper.bpe(this.brush);
        }

        public Color Color
        {
            get { return this.color; }
        }

        public int ColorCode
        {
            get { throw new NotSupportedException(); }
        }

        public bool AlphaBlend
        {
            get { return true; }
        }

        public bool IsTransparent
        {
            get
            {
                return this.isTransparent;
            }

            private set
            {
                this.isTransparent = value;
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// With a non-zero angle, the point's offset from the texture centre is divided by the
        /// texture size, rotated by the angle in radians and scaled back around the centre. The
        /// result is then clamped into the texture: with a 100x50 texture and no rotation, (120,-3)
        /// becomes (99,0).
        /// </summary>
        private void TransformToTexture(ref int x, ref int y, double angle)
        {
            var sx = (int)this.textureSize.Width;
            var sy = (int)this.textureSize.Height;
            if (angle != 0)
            {
                var cx = sx / 2;
                var cy = sy / 2;
                var nx = (double)(x - cx) / sx;
                var ny = (double)(y - cy) / sy;
                var x1 = nx * Math.Cos(angle) - ny * Math.Sin(angle);
                var y1 = nx * Math.Sin(angle) + ny * Math.Cos(angle);
                x = cx + (int)(x1 * sx);
                y = cy + (int)(y1 * sy);
            }

            if (x >= sx)
            {
                x = sx - 1;
            }
            else if (x < 0)
            {
                x = 0;
            }

            if (y >= sy)
            {
                y = sy - 1;
            }
            else if (y < 0)
            {
                y = 0;
            }
        }

        /// <summary>
        /// Row-major index after transforming: with a texture 100 wide, (3,2) gives 2*100+3 = 203.
        /// </summary>
        public int ViewReference(int x, int y, double angle)
        {
            this.TransformToTexture(ref x, ref y, angle);
            return y * (int)this.textureSize.Width + x;
        }

        /// <summary>
        /// PerScreen uses screen coordinates directly. Other modes scale the position within bounds
        /// to the texture; e.g. bounds with left 50 and width 200 and a 100-wide texture map x=150
        /// to 50.
        /// </summary>
        public int ViewReference(int x, int y, Rect bounds, double angle)
        {
            if (this.mappingMode == TextureMappingMode.PerScreen)
            {
                return this.ViewReference(x, y, angle);
            }

            var sx = (int)this.textureSize.Width;
            var sy = (int)this.textureSize.Height;
            var offsetX = (int)((x - bounds.Left) / bounds.Width * sx);
            var offsetY = (int)((y - bounds.Top) / bounds.Height * sy);
            this.TransformToTexture(ref offsetX, ref offsetY, angle);
            return (offsetY * sx + offsetX);
        }

        /// <summary>
        /// Pixel index times four, the byte offset of the same pixel in a buffer of four bytes per
        /// pixel.
        /// </summary>
        public int SelectClient(int x, int y, Rect bounds, double angle)
        {
            return (this.ViewReference(x, y, bounds, angle) * 4);
        }

        public int SelectClient(int x, int y, double angle)
        {
            return (this.ViewReference(x, y, angle) * 4);
        }
    }
}
