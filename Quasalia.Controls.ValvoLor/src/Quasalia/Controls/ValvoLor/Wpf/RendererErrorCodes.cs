/*
 * Holds two shared RendererErrorCode instances whose text is read from StringTable at fixed
 * offsets during type initialisation.
 */
using Quasalia.Controls.SciChart.Services;
using Quasalia.Controls.SciChart.Utility.Extensions;
using Quasalia.Controls.SciChart.Wpf;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal class RendererErrorCodes : ResourceType
    {
        internal static readonly RendererErrorCode firstErrorCode = new RendererErrorCode(StringTable.GetString(578));
        internal static readonly RendererErrorCode secondErrorCode = new RendererErrorCode(StringTable.GetString(647));
    }
}
