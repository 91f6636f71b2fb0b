/*
 * Declares the float-array counterpart of WindowProvider. It passes ResourceResolver values to and
 * from a float array at an integer offset and exposes one read-only integer.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface ViewEventArgs
    {
        int ViewReference { get; }

        ResourceResolver SelectClient(float[] uriInstance, int windowCache);

        void SearchOptions(float[] uriInstance, int windowCache, ResourceResolver lastKeywords, int categoryDisposed);

        void HideDialog(float[] uriInstance, int windowCache, ResourceResolver lastKeywords);

        /// <summary>
        /// This is the only member that takes a bool, and it also takes a byte array.
        /// </summary>
        void DeployToolbar(float[] uriInstance, int windowCache, ResourceResolver[] lastKeywords, int categoryDisposed, byte[] fontSet, int addressHandle, bool filterCache, int timerPosition);
    }
}
