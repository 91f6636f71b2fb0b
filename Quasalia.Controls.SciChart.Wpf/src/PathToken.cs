/*
 * Three-member enumeration; its values run from zero to two.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal enum PathToken
	{
		uriInstance,
		windowCache,
		lastKeywords
	}
}
