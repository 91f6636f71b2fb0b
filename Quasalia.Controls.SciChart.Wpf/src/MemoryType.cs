/*
 * Another two-member enumeration with default values zero and one.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal enum MemoryType
	{
		uriInstance,
		windowCache
	}
}
