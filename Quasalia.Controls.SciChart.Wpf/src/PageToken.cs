/*
 * Another three-member enumeration, with values zero through two.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal enum PageToken
	{
		uriInstance,
		windowCache,
		lastKeywords
	}
}
