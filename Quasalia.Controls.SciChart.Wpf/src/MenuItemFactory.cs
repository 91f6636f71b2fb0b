/*
 * Callback delegate receiving an IntPtr parameter and an int argument.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
	internal delegate void MenuItemFactory(IntPtr lpParameter, int TimerOrWaitFired);
}
