/*
 * Returns an int, and accepts an ImageCollection, a BookmarkSet array and three ints.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface StreamProvider
	{
		int ViewReference();
		void SelectClient(ImageCollection uriInstance, BookmarkSet[] windowCache, int lastKeywords, int categoryDisposed, int fontSet);
	}
}
