/*
 * Three-member enumeration, read and written as a value through FormSerializer.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal enum PageHelper
	{
		uriInstance,
		windowCache,
		lastKeywords
	}
}
