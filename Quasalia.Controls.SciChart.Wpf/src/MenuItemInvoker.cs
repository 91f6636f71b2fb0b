/*
 * Extends IPoint with four double properties, a list of integers computed for a PaneEventArgs, and
 * a list of doubles.
 */
using System.Collections.Generic;

using Quasalia.Controls.SciChart.Model.DataSeries;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface MenuItemInvoker : IPoint
    {
        double CopyBuilder { get; }
        double JoinControl { get; }
        double BuildMenuItem { get; }
        double ShowOptions { get; }
        IList<int> ResolveGroup(PaneEventArgs args);
        IList<double> TestSelection();
    }
}
