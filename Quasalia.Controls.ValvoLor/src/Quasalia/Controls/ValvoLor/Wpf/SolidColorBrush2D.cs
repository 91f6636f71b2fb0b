/*
 * Describes a solid-colour 2D brush: colour, opacity and an alpha-blend switch. CopyBuilder
 * exposes the colour as a Vector4 of 0–1 channels, and ColorCode as a premultiplied ARGB int.
 * Neither folds in Opacity, which is only reported. AlphaBlend can be changed after construction,
 * while the constructor's value is also kept in a separate read-only field.
 */
using Quasalia.Controls.SciChart.Rendering.Common;
using SharpDX;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Color = System.Windows.Media.Color;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal class SolidColorBrush2D : IBrush2D
    {
        private readonly Color color;
        private readonly bool initialAlphaBlend;
        private readonly double opacity;
        private bool isTransparent;
        private Vector4 colorVector;
        private bool alphaBlend;
        public SolidColorBrush2D(Color color, double opacity, bool alphaBlend)
        {
            this.isTransparent = color.A == 0;
            initialAlphaBlend = alphaBlend;
            this.alphaBlend = alphaBlend;
            this.color = color;
            this.opacity = opacity;
            colorVector = new Vector4(this.color.R / 255.0f, this.color.G / 255.0f, this.color.B / 255.0f, this.color.A / 255.0f);
        }
        public double Opacity
        {
            get
            {
                return opacity;
            }
        }
        /// <summary>
        /// Premultiplies each channel by alpha, using A + 1 and a right shift by 8 in place of
        /// dividing by 255. With A = 128 and R = 255: 255 × 129 &gt;&gt; 8 = 128. With A = 255 each
        /// channel is unchanged, and A = 0 returns 0.
        /// </summary>
        internal static int ToPremultipliedArgb(Color color)
        {
            if (color.A == 0)
            {
                return 0;
            }
            int alphaFactor = color.A + 1;
            int argb = ((color.A << 24) | ((byte)((color.R * alphaFactor) >> 8) << 16) | ((byte)((color.G * alphaFactor) >> 8) << 8) | ((byte)((color.B * alphaFactor) >> 8)));
            return argb;
        }
        public Color Color
        {
            get
            {
                return color;
            }
        }
        public int ColorCode
        {
            get
            {
                // Computed again on every read rather than stored.
                return ToPremultipliedArgb(color);
            }
        }
        public bool AlphaBlend
        {
            get
            {
                return alphaBlend;
            }
            set
            {
                alphaBlend = value;
            }
        }
        public bool IsTransparent
        {
            get
            {
                return isTransparent;
            }
        }
        public void Dispose()
        {
        }
        public Vector4 CopyBuilder()
        {
            return colorVector;
        }
    }
}
