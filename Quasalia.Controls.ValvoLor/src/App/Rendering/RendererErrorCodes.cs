/*
 * Creates two renderer error codes, each built from a value returned by w.fn.
 */
namespace App.Rendering
{
    class RendererErrorCodes : ErrorCodeBase
    {
        public RendererErrorCodes() { }
        /// <summary>
        /// The runtime runs this once, before this class is first used.
        /// </summary>
        static RendererErrorCodes() {
            fy = new Quasalia.Controls.SciChart.Services.RendererErrorCode(w.fn(927));
            fz = new Quasalia.Controls.SciChart.Services.RendererErrorCode(w.fn(996));
        }
    }
}
