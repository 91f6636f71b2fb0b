/*
 * A parameterless double getter and a double-to-double mapping.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface ConnectionSite
	{
		double ViewReference();
		double SelectClient(double uriInstance);
	}
}
