/*
 * Declares an internal error type whose static constructor assigns two static error-code fields
 * inherited from RendererErrorBase.
 */
using Quasalia.Controls.SciChart.Services;

namespace ChartRendering
{
    internal class RendererErrors : RendererErrorBase
    {
        public RendererErrors()
        {
        }

        /// <summary>
        /// Runs once, before the type is first used, so both codes exist before any access.
        /// </summary>
        static RendererErrors()
        {
            fy = new RendererErrorCode(w.fn(927));
            fz = new RendererErrorCode(w.fn(996));
        }
    }
}
