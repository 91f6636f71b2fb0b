/*
 * A disposable source that returns an IPen2D for a WPF Color.
 */
using System;

using Quasalia.Controls.SciChart.Rendering.Common;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface DatabaseScope : IDisposable
    {
        IPen2D CopyBuilder(System.Windows.Media.Color color);
    }
}
