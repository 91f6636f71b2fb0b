namespace Quasalia.Controls.ValvoLor.Wpf
{
    using System;
    using System.Windows.Media;
    using Quasalia.Controls.SciChart.Rendering.Common;
    using SharpDX;
    using Color = System.Windows.Media.Color;

    /// <summary>
    /// Represents an implementation of the <see cref="IPen2D"/> interface.
    /// </summary>
    internal class AssemblyStream : IPen2D, IDashSplittingContext
    {
        private readonly Color color;
        private readonly int colorCode;
        private readonly bool antialiased;
        private readonly float strokeThickness;
        private bool isTransparent;
        private Vector4 colorVector;
        /// <summary>
        /// This initial value is always overwritten by the constructor.
        /// </summary>
        private readonly double opacity = 1.0;
        private int dashIndex;
        private double dashPassedLength;
        private double[] strokeDashArray;

        /// <summary>
        /// Gets the pen end line cap.
        /// </summary>
        public PenLineCap StrokeEndLineCap { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AssemblyStream"/> class.
        /// </summary>
        /// <param name="color">The color of the pen.</param>
        /// <param name="antialiased">Specifies whether antialiasing is enabled.</param>
        /// <param name="strokeThickness">Specifies the width of the pen in device-independent units</param>
        /// <param name="opacity">Sets the opacity of the pen.  This value must be between 0.0 and 1.0.</param>
        /// <param name="dashArray">The pen line dash array.</param>
        public AssemblyStream(Color color, bool antialiased, float strokeThickness, double opacity, double[] dashArray)
        {
            isTransparent = color.A == 0;
            this.color = color;
            this.antialiased = antialiased;
            this.strokeThickness = strokeThickness;
            this.opacity = opacity;
            // Only the colour code has opacity applied. Color and the colour vector keep the
            // unscaled alpha.
            colorCode = ViewReference(opacity, color);
            // The array is stored by reference, not copied, so later changes by the caller show
            // through here.
            StrokeDashArray = dashArray;
            colorVector = new Vector4(this.color.R / 255f, this.color.G / 255f, this.color.B / 255f, this.color.A / 255f);
        }

        /// <summary>
        /// Gets or sets dashes index in StrokeDashArray value.
        /// </summary>
        public int StrokeDashArrayIndex
        {
            // Dash index and passed length are mutable, so progress through the dash pattern
            // carries over between uses of this pen.
            get { return dashIndex; }
            set { dashIndex = value; }
        }

        /// <summary>
        /// Gets or sets the length already passed of the current dash.
        /// </summary>
        public double StrokeDashArrayItemPassedLength
        {
            get { return dashPassedLength; }
            set { dashPassedLength = value; }
        }

        /// <summary>
        /// Gets or sets pen line dash array.
        /// </summary>
        public double[] StrokeDashArray
        {
            get { return strokeDashArray; }
            private set { strokeDashArray = value; }
        }

        /// <summary>
        /// Gets the pen color as a normalized vector.
        /// </summary>
        /// <returns>The color vector.</returns>
        public Vector4 ViewReference()
        {
            return colorVector;
        }

        /// <summary>
        /// Gets the width of the pen in device-independent units.
        /// </summary>
        public float StrokeThickness { get { return strokeThickness; } }

        /// <summary>
        /// Gets a value indicating whether antialiasing is enabled.
        /// </summary>
        public bool Antialiased { get { return antialiased; } }

        /// <summary>
        /// Gets the color.
        /// </summary>
        public Color Color { get { return color; } }

        internal static Int32 ViewReference(Double opacity, Color color)
        {
            // Opacity must be within 0 to 1 inclusive, or an exception is thrown whose texts come
            // from the string table.
            if (opacity < 0.0 || opacity > 1.0)
            {
                throw new ArgumentOutOfRangeException(QueueLoader.ViewReference(829), QueueLoader.ViewReference(844));
            }
            // Alpha is scaled and truncated, e.g. A 200 at opacity 0.3 gives 60, and A 255 at 0.3
            // gives 76.
            color.A = (byte)(color.A * opacity);
            return ViewReference(color);
        }

        internal static Int32 ViewReference(Color color)
        {
            // Unlike the brush code, channels are not premultiplied. An alpha of 128 or more gives
            // a negative int, e.g. opaque black is -16777216.
            int num = color.A << 24 | color.R << 16 | color.G << 8 | color.B;                 return num;
        }

        /// <summary>
        /// Gets the color code of the pen.
        /// </summary>
        public int ColorCode { get { return colorCode; } }

        /// <summary>
        /// Gets a value indicating whether the pen is transparent.
        /// </summary>
        public bool IsTransparent { get { return isTransparent; } }

        #region Implementation of IDisposable

        /// <summary>
        /// Releases resources held by the pen.
        /// </summary>
        public void Dispose()
        {
            // ignore as no unmanaged resources in directx
        }

        #endregion
    }
}
