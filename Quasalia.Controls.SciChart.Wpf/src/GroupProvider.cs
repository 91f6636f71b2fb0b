/*
 * Two-member enumeration whose values are zero and one.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal enum GroupProvider
	{
		uriInstance,
		windowCache
	}
}
