/*
 * Single-method contract mapping one double to another double.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface ConfigEventArgs
	{
		double ViewReference(double uriInstance);
	}
}
