/*
 * Declares a byte contract addressed by two integer coordinates. Single bytes are read or written
 * one at a time. Five bulk operations share one shape that pairs those coordinates with a byte
 * array and two more integers.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface VectorHelper
    {
        byte ViewReference(int uriInstance, int windowCache);

        byte SelectClient(int uriInstance, int windowCache, byte lastKeywords);

        /// <summary>
        /// These five members have identical parameter lists, so the arguments cannot tell a call
        /// to one from another; only the method name chooses the operation.
        /// </summary>
        void SearchOptions(int uriInstance, int windowCache, byte[] lastKeywords, int categoryDisposed, int fontSet);

        void HideDialog(int uriInstance, int windowCache, byte[] lastKeywords, int categoryDisposed, int fontSet);

        void DeployToolbar(int uriInstance, int windowCache, byte[] lastKeywords, int categoryDisposed, int fontSet);

        void HideStore(int uriInstance, int windowCache, byte[] lastKeywords, int categoryDisposed, int fontSet);

        void EnableStream(int uriInstance, int windowCache, byte[] lastKeywords, int categoryDisposed, int fontSet);
    }
}
