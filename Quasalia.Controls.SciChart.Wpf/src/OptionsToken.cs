/*
 * Single method combining three int arguments into one int result.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface OptionsToken
	{
		int ViewReference(int uriInstance, int windowCache, int lastKeywords);
	}
}
