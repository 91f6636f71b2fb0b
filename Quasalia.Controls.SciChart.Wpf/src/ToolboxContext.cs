/*
 * Three-member enumeration, values zero, one, two by default.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal enum ToolboxContext
	{
		uriInstance,
		windowCache,
		lastKeywords
	}
}
