/*
 * Enumeration with values 0, 1, 2 and then 4, skipping 3.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal enum DatabaseInfo
	{
		uriInstance,
		windowCache,
		lastKeywords,
		categoryDisposed = 4
	}
}
