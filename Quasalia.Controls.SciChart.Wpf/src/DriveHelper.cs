/*
 * Value type holding nothing but a private four-member enumeration.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal struct DriveHelper
	{
		private enum AspectResolver
		{
			uriInstance,
			windowCache,
			lastKeywords,
			categoryDisposed
		}
	}
}
