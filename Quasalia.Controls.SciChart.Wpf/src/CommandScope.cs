/*
 * An integer count plus a read-only NodeResolver indexer, emitted under the name JoinControl.
 */
using System.Runtime.CompilerServices;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface CommandScope
    {
        int CopyBuilder();
        [IndexerName("JoinControl")]
        NodeResolver this[int index] { get; }
    }
}
