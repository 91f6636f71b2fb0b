/*
 * Exposes two integers and a flag, creates DefaultTickLabel instances directly or through a
 * supplied factory, accepts a label through ResolveGroup, and declares Dispose.
 */
using System;

using Quasalia.Controls.SciChart.Visuals.Axes;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface PaneOptions
    {
        int CopyBuilder { get; }
        int JoinControl { get; }
        bool BuildMenuItem { get; }
        DefaultTickLabel ShowOptions();
        DefaultTickLabel ShowOptions(Func<DefaultTickLabel, DefaultTickLabel> factory);
        void ResolveGroup(DefaultTickLabel label);
        void Dispose();
    }
}
