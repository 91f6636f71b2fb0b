/*
 * Tests an int, returns a BookmarkSet for an int, and accepts a BookmarkSet array with five ints.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface ComponentLayout
	{
		bool ViewReference(int uriInstance);
		BookmarkSet SelectClient(int uriInstance);
		void SearchOptions(BookmarkSet[] uriInstance, int windowCache, int lastKeywords, int categoryDisposed, int fontSet, int addressHandle);
	}
}
