using System.Windows.Media;
using Quasalia.Controls.SciChart.Rendering.Common;
using SharpDX;

namespace Quasalia.Controls.ValvoLor.Rendering
{
    /// <summary>
    /// Solid-colour brush. The GPU colour is computed once from the straight, non-premultiplied
    /// channels, and opacity is never applied to it.
    /// </summary>
    internal class Brush2D : IBrush2D
    {
        private readonly Color _color;
        private readonly bool _alphaBlend;
        private readonly double _opacity;
        private bool _isTransparent;
        private Vector4 _fillColor;

        public Brush2D(Color color, double opacity, bool alphaBlend)
        {
            _isTransparent = color.A == 0;
            _alphaBlend = alphaBlend;
            AlphaBlend = alphaBlend;
            _color = color;
            _opacity = opacity;
            // Each channel is scaled to 0..1. For example, ARGB (64, 255, 128, 0) gives (1, 0.502,
            // 0, 0.251) in R, G, B, A order.
            _fillColor = new Vector4(_color.R/255f, _color.G/255f,_color.B/255f, _color.A/255f);
        }

        public double Opacity
        {
            get { return _opacity; }
        }

        // Pre-multiplies the color specified (A, R, G, B) depending on the 
        // alpha value to help with anti-aliasing issues with a line drawn on top of a filled area.
        // Returns the premultiplied color values in an int.
        internal static int ConvertColor(Color color)
        {
            if (color.A == 0)
            {
                return 0; // Transparent
            }
            // Multiplying by A+1 and shifting right by 8 stands in for dividing by 255. A=255
            // leaves channels unchanged; A=127 turns R=200 into 200*128>>8 = 100.
            var a = (int) color.A + 1; // Pre-multiply the values for R, G and B
            // Assign the ARGB values
            var ret = (((int) color.A << 24) | ((byte) ((int) color.R*a >> 8) << 16) |
                                         ((byte) ((int) color.G*a >> 8) << 8) | (byte) ((int) color.B*a >> 8));
            return ret;
        }

        public Color Color
        {
            get { return _color; }
        }

        public int ColorCode
        {
            get
            {
                return ConvertColor(_color);
            }
        }

        public bool AlphaBlend
        {
            get;
            set;
        }

        public bool IsTransparent
        {
            get
            {
                return _isTransparent;
            }
        }

        public void Dispose()
        {
        }

        public Vector4 GetColor()
        {
            return _fillColor;
        }
    }
}
