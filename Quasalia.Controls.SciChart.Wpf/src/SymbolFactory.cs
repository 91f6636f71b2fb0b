/*
 * Single-member enumeration; its only value is zero.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal enum SymbolFactory
	{
		uriInstance
	}
}
