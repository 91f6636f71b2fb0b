namespace Quasalia.Controls.ValvoLor.Wpf
{
    using System;
    using System.Windows.Media;
    using Quasalia.Controls.SciChart.Rendering.Common;
    using SharpDX;
    using Color = System.Windows.Media.Color;

    /// <summary>
    /// Represents a brush object.
    /// </summary>
    internal class OptionsOptions : IBrush2D
    {
        private readonly Color color;
        private readonly bool antialiased;
        private readonly Double opacity;
        private bool isTransparent;
        private Vector4 colorVector;
        private bool alphaBlend;

        /// <summary>
        /// Initializes a new instance of the <see cref="OptionsOptions"/> class.
        /// </summary>
        /// <param name="color">The color of the brush.</param>
        /// <param name="opacity">The opacity of the brush.</param>
        /// <param name="antialiased">Specifies whether antialiasing is enabled.</param>
        public OptionsOptions(Color color, Double opacity, bool antialiased)
        {
            // Transparency depends only on the colour's alpha. Opacity does not change it.
            isTransparent = color.A == 0;
            this.antialiased = antialiased;
            this.color = color;
            this.opacity = opacity;
            // Channels are scaled to 0..1, e.g. 255 to 1.0 and 128 to about 0.502; opacity is not
            // applied.
            colorVector = new Vector4(this.color.R / 255f, this.color.G / 255f, this.color.B / 255f, this.color.A / 255f);
        }

        /// <summary>
        /// Gets the opacity applied to the color.
        /// </summary>
        public Double Opacity { get { return opacity; } }

        /// <summary>
        /// Builds a premultiplied ARGB code. Multiplying by A+1 and shifting by 8 approximates
        /// channel*A/255 without a division, e.g. A 128 and R 255 give 255*129&gt;&gt;8 = 128,
        /// while A 255 leaves every channel unchanged.
        /// </summary>
        internal static Int32 ViewReference(Color color)
        {
            // Fully transparent colours map to 0 in every channel.
            if (color.A == 0)
            {
                return 0;
            }
            var alphaPlusOne = (int)color.A + 1;
            return (int)color.A << 24 | (byte)((int)color.R * alphaPlusOne >> 8) << 16 | (byte)((int)color.G * alphaPlusOne >> 8) << 8 | (byte)((int)color.B * alphaPlusOne >> 8);
        }

        /// <summary>
        /// Gets the brush color.
        /// </summary>
        public Color Color { get { return color; } }

        /// <summary>
        /// Gets the brush color code.
        /// </summary>
        public int ColorCode { get { return ViewReference(color); } }

        /// <summary>
        /// Gets/ sets whether alphablending is enabled.
        /// </summary>
        public bool AlphaBlend { get { return alphaBlend; } set { alphaBlend = value; } }

        /// <summary>
        /// Gets a value indicating whether the brush is transparent.
        /// </summary>
        public bool IsTransparent { get { return isTransparent; } }

        #region IDisposable Implementation

        /// <summary>
        /// Releases resources held by the brush.
        /// </summary>
        public void Dispose()
        {
            // ignore as no unmanaged resources in directx
        }

        #endregion
        
        public Vector4 ViewReference()
        {
            return colorVector;
        }
    }
}
