using Quasalia.Controls.SciChart.Services;

namespace Quasalia.Controls.ValvoLor.Engine2D.Scene
{
    /// <summary>
    ///     Defines the RendererErrorCode for the Core 3D libraries. Extends <see cref="RendererErrorCodes"/>
    /// </summary>
    internal class Renderer3DErrorCodes : RendererErrorCodes
    {
        /// <summary>
        /// Reasons reported when a 3D render pass is skipped.
        /// </summary>
        internal static readonly RendererErrorCode BecauseTheRenderContextWasNull = new RendererErrorCode("Because the RenderContext was null");
        internal static readonly RendererErrorCode BecauseTheCameraWasNull = new RendererErrorCode("Because the Camera was null");
    }
}
