/*
 * Contract around ContextStack items, read back through an int-indexed indexer.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface StubQueue
    {
        void PublishStub();
        int ResolveGroup();

        void ShowOptions(ContextStack context);

        /// <summary>
        /// IndexerName gives the indexer the metadata name TestSelection instead of Item.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("TestSelection")]
        ContextStack this[int index] { get; }
    }
}
