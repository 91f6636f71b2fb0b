/*
 * Value type whose only content is a private four-member enumeration.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal struct AddinService
	{
		private enum ResourceSerializer
		{
			uriInstance,
			windowCache,
			lastKeywords,
			categoryDisposed
		}
	}
}
