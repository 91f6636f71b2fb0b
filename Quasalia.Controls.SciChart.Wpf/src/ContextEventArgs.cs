/*
 * Maps a Type to an AssemblyConverter.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface ContextEventArgs
    {
        AssemblyConverter CopyBuilder(Type type);
    }
}
