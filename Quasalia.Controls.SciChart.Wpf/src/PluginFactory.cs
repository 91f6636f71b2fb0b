/*
 * Single-member enumeration whose only value is 0x3FFFFFFF.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal enum PluginFactory
	{
		uriInstance = 0x3FFFFFFF
	}
}
