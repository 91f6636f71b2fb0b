/*
 * An int property and a method returning a BookmarkSet from a byte array and an int. Two methods
 * take a byte array, an int and a BookmarkSet. One takes a BookmarkSet array, a second byte array,
 * a bool and ints.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface PartitionSerializer
	{
		int ViewReference
		{
			get;
		}
		BookmarkSet SelectClient(byte[] uriInstance, int windowCache);
		void SearchOptions(byte[] uriInstance, int windowCache, BookmarkSet lastKeywords, int categoryDisposed);
		void HideDialog(byte[] uriInstance, int windowCache, BookmarkSet lastKeywords);
		void DeployToolbar(byte[] uriInstance, int windowCache, BookmarkSet[] lastKeywords, int categoryDisposed, byte[] fontSet, int addressHandle, bool filterCache, int timerPosition);
	}
}
