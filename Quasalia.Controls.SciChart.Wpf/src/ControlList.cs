/*
 * Five-member enumeration with default values zero through four.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal enum ControlList
	{
		uriInstance,
		windowCache,
		lastKeywords,
		categoryDisposed,
		fontSet
	}
}
