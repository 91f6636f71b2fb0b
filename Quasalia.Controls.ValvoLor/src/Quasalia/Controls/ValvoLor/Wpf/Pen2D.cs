/*
 * Holds the settings of a 2D pen: colour, thickness, antialiasing, opacity and an optional dash
 * pattern. At construction the colour is fixed in two forms. One is a packed ARGB code with
 * opacity folded into alpha. The other is a Vector4 of 0–1 channels without opacity, and
 * CopyBuilder returns that vector. StrokeDashArrayIndex and StrokeDashArrayItemPassedLength are
 * read/write position fields within the dash pattern, kept on the pen between calls.
 */
using System;
using System.Windows.Media;
using Quasalia.Controls.SciChart.Rendering.Common;
using SharpDX;
using Color = System.Windows.Media.Color;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal class Pen2D : IPen2D, IDashSplittingContext
    {
        private readonly Color color;
        private readonly int colorCode;
        private readonly bool antialiased;
        private readonly float strokeThickness;
        private bool isTransparent;
        private Vector4 colorVector;
        private readonly double opacity = 1.0;
        private int dashArrayIndex;
        private double dashItemPassedLength;
        private double[] strokeDashArray;
        private System.Windows.Media.PenLineCap endLineCap;
        public Pen2D(
            Color color,
            bool antialiased,
            float strokeThickness,
            double opacity,
            double[] strokeDashArray)
        {
            // Transparency is judged from the colour's own alpha only; an opacity of zero does not
            // set it.
            this.isTransparent = color.A == 0;
            this.color = color;
            this.antialiased = antialiased;
            this.strokeThickness = strokeThickness;
            this.opacity = opacity;
            // Throws ArgumentOutOfRangeException for an opacity outside [0, 1], through
            // ToArgbWithOpacity.
            colorCode = ToArgbWithOpacity(opacity, color);
            StrokeDashArray = strokeDashArray;
            // The vector uses the raw alpha, so opacity changes ColorCode but not CopyBuilder's
            // result. With A = 255 and opacity 0.5, ColorCode has alpha 127 while the vector's W
            // is 1.0.
            colorVector = new Vector4(this.color.R / 255.0f, this.color.G / 255.0f, this.color.B / 255.0f, this.color.A / 255.0f);
        }
        public int StrokeDashArrayIndex
        {
            get
            {
                return dashArrayIndex;
            }
            set
            {
                dashArrayIndex = value;
            }
        }
        public double StrokeDashArrayItemPassedLength
        {
            get
            {
                return dashItemPassedLength;
            }
            set
            {
                dashItemPassedLength = value;
            }
        }
        public double[] StrokeDashArray
        {
            get
            {
                return strokeDashArray;
            }
            private set
            {
                strokeDashArray = value;
            }
        }
        public Vector4 CopyBuilder()
        {
            return colorVector;
        }
        public float StrokeThickness
        {
            get
            {
                return strokeThickness;
            }
        }
        public bool Antialiased
        {
            get
            {
                return antialiased;
            }
        }
        public Color Color
        {
            get
            {
                return color;
            }
        }
        internal static int ToArgbWithOpacity(double opacity, Color color)
        {
            if (opacity < 0 || opacity > 1)
            {
                throw new ArgumentOutOfRangeException(StringTable.GetString(829), StringTable.GetString(844));
            }
            // color is a struct copy, so changing A leaves the caller's colour as it was. The cast
            // truncates: 255 × 0.5 = 127.5 becomes 127.
            color.A = (byte)(color.A * opacity);
            return ToArgb(color);
        }
        internal static int ToArgb(Color color)
        {
            // Alpha goes in the top byte, so any alpha of 128 or more yields a negative int
            // because it sets the sign bit.
            int argb = (color.A << 24) | (color.R << 16) | (color.G << 8) | (color.B);
            return argb;
        }
        public int ColorCode
        {
            get
            {
                return colorCode;
            }
        }
        public bool IsTransparent
        {
            get
            {
                return isTransparent;
            }
        }
        public System.Windows.Media.PenLineCap StrokeEndLineCap
        {
            get
            {
                return endLineCap;
            }
            private set
            {
                endLineCap = value;
            }
        }
        public void Dispose()
        {
        }
    }
}
