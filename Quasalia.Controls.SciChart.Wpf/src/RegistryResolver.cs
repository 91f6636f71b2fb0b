/*
 * Value type containing only a private five-member enumeration.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal struct RegistryResolver
	{
		private enum PartitionTree
		{
			uriInstance,
			windowCache,
			lastKeywords,
			categoryDisposed,
			fontSet
		}
	}
}
