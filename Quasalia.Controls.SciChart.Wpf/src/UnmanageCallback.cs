/*
 * Declares a delegate that takes an IntPtr parameter and an int flag and returns nothing.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal delegate void VectorContext(IntPtr lpParameter, int TimerOrWaitFired);
}
