/*
 * Holds a pen description for the 2D renderer: color, thickness, anti-aliasing, opacity and dash
 * pattern, plus two color forms worked out once in the constructor. ColorCode packs the color as a
 * 32-bit ARGB int with its alpha scaled by opacity. GetColor gives the unscaled color as a vector
 * of floats from 0 to 1.
 */
using System;
using System.Windows.Media;
using Quasalia.Controls.SciChart.Rendering.Common;
using Quasalia.Controls.ValvoLor.Common;
using SharpDX;

namespace Quasalia.Controls.ValvoLor.Rendering
{
    internal class Pen2D : IPen2D
    {
        private readonly Color _color;
        private readonly int _colorCode;
        private readonly bool _antiAliasing;
        private readonly double _opacity = 1.0;
        private readonly float _strokeThickness;
        private bool _isTransparent;
        private Vector4 _penColor;

        public int StrokeDashArrayIndex { get; set; }
        public double StrokeDashArrayItemPassedLength { get; set; }

        public Pen2D(Color color, bool antiAliasing, float strokeThickness, double opacity, double[] strokeDashArray)
        {
            _isTransparent = color.A == 0;
            _color = color;
            _antiAliasing = antiAliasing;
            _strokeThickness = strokeThickness;
            _opacity = opacity;

            // Throws ArgumentOutOfRangeException when opacity is outside 0 to 1, so a bad opacity
            // makes pen construction fail.
            _colorCode = ConvertColor(opacity, color);

            StrokeDashArray = strokeDashArray;

            _penColor = new Vector4(_color.R/255f, _color.G/255f,_color.B/255f, _color.A/255f);
            // A dash pattern needs at least a segment length and a gap, so a null, empty or
            // one-element array leaves HasDashes false.
            HasDashes = strokeDashArray != null && strokeDashArray.Length >= 2; // 0 - segment length, 1 - spacing, can be 2+
        }

        public bool HasDashes { get; private set; }

        public double[] StrokeDashArray { get; private set; }

        public Vector4 GetColor()
        {
            return _penColor;
        }

        public float StrokeThickness
        {
            get { return _strokeThickness; }
        }

        public bool Antialiased
        {
            get { return _antiAliasing; }
        }

        public Color Color
        {
            get { return _color; }
        }

        // Premultiplies and returns the color value of opacity(0.0 - 1.0) and color given.
        internal static int ConvertColor(double opacity, Color color)
        {
            if (opacity < 0d || opacity > 1d)
            {
                throw new ArgumentOutOfRangeException("opacity", "Opacity must be between 0.0 and 1.0");
            }
            // Alpha is scaled and truncated: for example, A = 200 at opacity 0.5 gives 100. The
            // RGB channels are left as they are.
            color.A = (byte)(color.A * opacity);
            return ConvertColor(color);
        }

        internal static int ConvertColor(Color color)
        {
            // Packs the channels without premultiplying, with A in the top byte and then R, G and
            // B. Any alpha of 128 or more sets the sign bit, so the int is negative.
            var ret = (color.A << 24) | (color.R << 16) | (color.G << 8) | color.B;
            return ret;
        }


        public int ColorCode
        {
            get { return _colorCode; }
        }

        public bool IsTransparent
        {
            get
            {
                return _isTransparent;
            }
        }

        public PenLineCap StrokeEndLineCap { get; private set; }

        public void Dispose()
        {
        }
    }
}
