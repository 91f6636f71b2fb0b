namespace Quasalia.Controls.ValvoLor.Visuals.RenderableSeries
{
    /// <summary>
    /// Specifies how the colours of a palette are interpolated
    /// </summary>
    public enum PaletteInterpolationMode
    {
        /// <summary>
        /// Smoothly render gradient using the <see cref="ColorMap" />
        /// </summary>
        Smooth,

        /// <summary>
        /// Sharply defines pixels colored by the <see cref="ColorMap" />
        /// </summary>
        Hard
    }
}
