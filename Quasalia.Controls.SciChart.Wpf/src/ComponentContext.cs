/*
 * Two methods, each taking an Action and a WPF DispatcherPriority.
 */
using System;
using System.Windows.Threading;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface ComponentContext
    {
        void CopyBuilder(Action action, DispatcherPriority priority);
        void JoinControl(Action action, DispatcherPriority priority);
    }
}
