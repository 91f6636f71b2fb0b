/*
 * Declares a contract that passes BookmarkSet values to and from a byte array at an integer
 * offset. It also exposes one read-only integer. SelectClient returns a BookmarkSet for a given
 * array and offset, while the SearchOptions and HideDialog overloads accept either one item or an
 * array of them.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface WindowProvider
    {
        int ViewReference { get; }

        BookmarkSet SelectClient(byte[] uriInstance, int windowCache);

        void SearchOptions(byte[] uriInstance, int windowCache, BookmarkSet lastKeywords, int categoryDisposed);

        /// <summary>
        /// The array forms add a trailing int that the single-item forms lack.
        /// </summary>
        void SearchOptions(byte[] uriInstance, int windowCache, BookmarkSet[] lastKeywords, int categoryDisposed, int fontSet);

        void HideDialog(byte[] uriInstance, int windowCache, BookmarkSet lastKeywords, int categoryDisposed);

        void HideDialog(byte[] uriInstance, int windowCache, BookmarkSet[] lastKeywords, int categoryDisposed, int fontSet);

        /// <summary>
        /// The two longest HideDialog overloads differ in whether fontSet is a single byte or a
        /// byte array; the byte-array form adds one more int.
        /// </summary>
        void HideDialog(byte[] uriInstance, int windowCache, BookmarkSet[] lastKeywords, int categoryDisposed, byte fontSet, int addressHandle);

        void HideDialog(byte[] uriInstance, int windowCache, BookmarkSet[] lastKeywords, int categoryDisposed, byte[] fontSet, int addressHandle, int filterCache);
    }
}
