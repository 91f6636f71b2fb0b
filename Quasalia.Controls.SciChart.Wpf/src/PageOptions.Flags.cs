/*
 * Flag set of seven single bits from 1 to 0x40; childPath, 0x7F, is all seven together.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
	[Flags]
	internal enum PageOptions
	{
		uriInstance = 0,
		windowCache = 1,
		lastKeywords = 2,
		categoryDisposed = 4,
		fontSet = 8,
		addressHandle = 0x10,
		filterCache = 0x20,
		timerPosition = 0x40,
		childPath = 0x7F
	}
}
