/*
 * Four-member enumeration with default values zero through three.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal enum PartitionAttribute
	{
		uriInstance,
		windowCache,
		lastKeywords,
		categoryDisposed
	}
}
