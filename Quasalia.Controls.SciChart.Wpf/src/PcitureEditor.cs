/*
 * Two-member enumeration; its members hold zero and one.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal enum PcitureEditor
	{
		uriInstance,
		windowCache
	}
}
