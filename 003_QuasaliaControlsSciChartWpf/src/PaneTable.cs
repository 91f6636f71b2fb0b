using System.Collections;

using Quasalia.Controls.SciChart.Numerics;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Contract built around a ResamplingMode. The overloads take either a plain count or an
    /// IndexRange together with a count.
    /// </summary>
    internal interface PaneTable
    {
        int CopyBuilder { get; }
        ResamplingMode JoinControl { get; }
        bool BuildMenuItem(IndexRange range, int count);
        /// <summary>
        /// Returns a PaneTable for the given mode.
        /// </summary>
        PaneTable ShowOptions(ResamplingMode mode);
        IList ResolveGroup(IList values, int count);
        IList ResolveGroup(IList values, IndexRange range, int count);
    }
}
