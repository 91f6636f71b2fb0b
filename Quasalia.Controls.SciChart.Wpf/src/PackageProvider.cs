/*
 * Counted, read-only int-indexed BookmarkSet access; the indexer compiles as SelectClient.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface PackageProvider
	{
		int ViewReference();
		[System.Runtime.CompilerServices.IndexerName("SelectClient")]
		BookmarkSet this[int uriInstance]
		{
			get;
		}
	}
}
