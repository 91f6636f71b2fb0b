namespace Quasalia.Controls.ValvoLor.Visuals.RenderableSeries
{
    /// <summary>
    /// Define a ColorMapPoint - this is a point in a <see cref="ColorMap"/> which
    /// determines the colour at a given z-value
    /// </summary>
    public struct ColorMapPoint
    {
        /// <summary>
        /// The colour at this point
        /// </summary>
        public uint Color;

        /// <summary>
        /// The z value
        /// </summary>
        public double Offset;

        /// <summary>
        /// The scale factor
        /// </summary>
        public double ScaleFactor;
    }
}
