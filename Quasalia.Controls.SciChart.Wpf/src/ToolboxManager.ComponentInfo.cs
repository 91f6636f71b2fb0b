/*
 * Value type that contains nothing except a private five-member enumeration.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal struct ToolboxManager
	{
		private enum ComponentInfo
		{
			uriInstance,
			windowCache,
			lastKeywords,
			categoryDisposed,
			fontSet
		}
	}
}
