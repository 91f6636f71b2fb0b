/*
 * Extends StoreSet with ActionFactory items addressed by x and y. The single-item methods take one
 * item, optionally with a width, a byte flag or a byte range. FindPartition, FreeGroup,
 * RegisterStream and SearchAssembly take an item array from an offset, and the last two also take
 * a byte range and a bool. CloneConnection takes another SymbolQueue as its source, optionally
 * with a SelectionConverter and a position.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface SymbolQueue : StoreSet
    {
        int DisableBookmark();
        int SortConnection();

        ActivityAttribute InsertDeployment();
        void ExitReference(ActivityAttribute attribute);

        int DetachStub();

        float[] SortAspect();
        ActionFactory ChangeCondition(int x, int y);

        /// <summary>
        /// Takes a float array and a count at an x, y position, the same element type that
        /// SortAspect returns.
        /// </summary>
        void ExtractSolution(int x, int y, float[] values, int count);

        void CloneConnection(SymbolQueue source);
        void CloneConnection(SymbolQueue source, SelectionConverter converter, int x, int y);
        void UpdateDialog(int x, int y, ActionFactory item);
        void ConnectComponent(int x, int y, ActionFactory item, byte flag);
        void PublishBitmap(int x, int y, int width, ActionFactory item);

        void DisposeQueue(int x, int y, int width, ActionFactory item);

        void CloneAddin(int x, int y, int width, ActionFactory item, byte flag);
        void DisconnectBookmark(int x, int y, int width, ActionFactory item, byte flag);
        void FindPartition(int x, int y, int width, ActionFactory[] items, int offset);

        void FreeGroup(int x, int y, int width, ActionFactory[] items, int offset);

        void ReduceToolbox(int x, int y, int width, ActionFactory item, byte[] data, int offset);

        void DetachOptions(int x, int y, int width, ActionFactory item, byte[] data, int offset);

        void RegisterStream(int x, int y, int width, ActionFactory[] items, int offset, byte[] data, int dataOffset, bool flag);

        void SearchAssembly(int x, int y, int width, ActionFactory[] items, int offset, byte[] data, int dataOffset, bool flag);
    }
}
