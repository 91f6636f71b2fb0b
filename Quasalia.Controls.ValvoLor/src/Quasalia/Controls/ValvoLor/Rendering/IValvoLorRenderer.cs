/*
 * Renderer contract that inherits the camera settings, reports a frame rate and is linked to one
 * surface.
 */
using System.Collections.Generic;
using Quasalia.Controls.ValvoLor.Model;
using Quasalia.Controls.ValvoLor.Visuals;
using Quasalia.Controls.ValvoLor.Visuals.RenderableSeries;

namespace Quasalia.Controls.ValvoLor.Rendering
{
    public interface IValvoLorRenderer : ICameraSettings
    {
        float FPS { get; }

        IValvoLorSurface Surface { get; set; }

        /// <summary>
        /// Returns the data displays whose z values feed the given series' drawing.
        /// </summary>
        IEnumerable<IDataDisplay3D> GetSurfaceDataDisplays(IRenderableSeries3D renderableSeries);
    }
}
