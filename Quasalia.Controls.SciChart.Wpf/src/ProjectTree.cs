/*
 * Holds one immutable brush value for the 2D renderer: a color, an integer color code and an
 * alpha-blend flag, all fixed by the constructor. Transparency is worked out once from the color's
 * alpha channel, so a color with A equal to 0 reports IsTransparent as true. Dispose does nothing,
 * as the struct holds only these values.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    using System.Windows.Media;

    using Quasalia.Controls.SciChart.Rendering.Common;

    internal struct ProjectTree : IBrush2D
    {
        private Color _color;

        private int _colorCode;

        private bool _alphaBlend;

        private bool _isTransparent;

        internal ProjectTree(Color color, int colorCode, bool alphaBlend)
            : this()
        {
            this._isTransparent = color.A == 0;
            this._color = color;
            this._colorCode = colorCode;
            this._alphaBlend = alphaBlend;
        }

        public Color Color
        {
            get
            {
                return this._color;
            }
        }

        public int ColorCode
        {
            get
            {
                return this._colorCode;
            }
        }

        public bool AlphaBlend
        {
            get
            {
                return this._alphaBlend;
            }
        }

        public bool IsTransparent
        {
            get
            {
                return this._isTransparent;
            }
        }

        public void Dispose()
        {
        }
    }
}
