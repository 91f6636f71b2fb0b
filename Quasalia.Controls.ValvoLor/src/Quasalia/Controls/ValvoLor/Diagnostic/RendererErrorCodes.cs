/*
 * Supplies renderer error codes; the static constructor runs once before first use and builds both
 * from numbered StringTable entries.
 */
using Quasalia.Controls.SciChart.Services;

namespace Quasalia.Controls.ValvoLor.Diagnostic
{
    internal class RendererErrorCodes : ErrorCodesBase
    {
        public RendererErrorCodes()
        {
        }

        static RendererErrorCodes()
        {
            FirstRendererError = new RendererErrorCode(StringTable.Get(927));
            SecondRendererError = new RendererErrorCode(StringTable.Get(996));
        }
    }
}
