namespace Quasalia.Controls.ValvoLor.Visuals.RenderableSeries
{
    /// <summary>
    /// Defines a mode for colour mapping. Interpolated means colours band out smoothly around the z-value,
    /// stepped means colour bands out in big blocks
    /// </summary>
    public enum ColorMapMode
    {
        /// <summary>
        /// Interpolates unit colour values between <see cref="ColorMapPoint"/>s in a <see cref="ColorMap"/>
        /// </summary>
        Interpolated,

        /// <summary>
        /// Step sharply between unit colour values between <see cref="ColorMapPoint"/>s in a <see cref="ColorMap"/>
        /// </summary>
        Stepped
    }
}
