/*
 * Three-member enumeration with default values zero, one and two.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal enum ActionAttribute
	{
		uriInstance,
		windowCache,
		lastKeywords
	}
}
