using System;

namespace Quasalia.Controls.ValvoLor.Visuals.RenderableSeries
{
    /// <summary>
    /// Supplies a colour per grid cell; raise PaletteUpdated after changing colours so listeners
    /// can react.
    /// </summary>
    public interface IGridPalette3D
    {
        /// <summary>
        /// Occurs when the palette is updated
        /// </summary>
        event EventHandler<EventArgs> PaletteUpdated;

        /// <summary>
        /// Chooses between smooth gradients and hard-edged cells when the palette colours are
        /// applied.
        /// </summary>
        PaletteInterpolationMode InterpolationMode { get; set; }

        /// <summary>
        /// Gets the color at the given grid point
        /// </summary>
        uint this[int i, int j] { get; }
    }
}
