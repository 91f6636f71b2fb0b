/*
 * Holds a fixed set of RendererErrorCode values as static readonly fields. Each is created once,
 * no later than the first access to one of the class's fields. Every field except colorEnabled is
 * built from what PageScope.CopyBuilder returns for its number.
 */
using Quasalia.Controls.SciChart.Services;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class ResourceType
    {
        /// <summary>
        /// The number is the only argument each entry passes to PageScope.CopyBuilder. Changing it
        /// changes the value every user of that field receives.
        /// </summary>
        internal static readonly RendererErrorCode firstFont = new RendererErrorCode(PageScope.CopyBuilder(585704));
        internal static readonly RendererErrorCode currentValues = new RendererErrorCode(PageScope.CopyBuilder(585862));
        internal static readonly RendererErrorCode currentId = new RendererErrorCode(PageScope.CopyBuilder(586362));
        internal static readonly RendererErrorCode containerInstance = new RendererErrorCode(PageScope.CopyBuilder(586708));
        internal static readonly RendererErrorCode lineList = new RendererErrorCode(PageScope.CopyBuilder(587144)); 
        internal static readonly RendererErrorCode parentQuery = new RendererErrorCode(PageScope.CopyBuilder(587410)); 
        internal static readonly RendererErrorCode lastNames = new RendererErrorCode(PageScope.CopyBuilder(587676)); 
        internal static readonly RendererErrorCode logCount = new RendererErrorCode(PageScope.CopyBuilder(587816)); 
        internal static readonly RendererErrorCode sessionToken = new RendererErrorCode(PageScope.CopyBuilder(587976));
        internal static readonly RendererErrorCode colorEnabled = new RendererErrorCode("");
        internal static readonly RendererErrorCode nextNode = new RendererErrorCode(PageScope.CopyBuilder(588274));
        
        internal static readonly RendererErrorCode categoryCount = new RendererErrorCode(PageScope.CopyBuilder(588436));
        internal static readonly RendererErrorCode captionLength = new RendererErrorCode(PageScope.CopyBuilder(588736));
    }
}
