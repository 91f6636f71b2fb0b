/*
 * Describes a store of NodeResolver values addressed by x and y that also extends StoreSet.
 * Besides integer getters and a raw byte array, it gets and sets its AspectCollection, which
 * encodes NodeResolver values in byte buffers. It offers single-cell reads and writes and copies
 * from another QueueHelper. It also has calls over a length of cells fed by one value, an array
 * from an offset or an (int, int) selector, optionally with an alpha byte or a byte mask.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface QueueHelper : StoreSet
    {
        int AttachXmlFile();
        int AllocateToolbox();
        AspectCollection InsertDeployment();
        void ExitReference(AspectCollection value);
        int CopyPane();
        byte[] SortAspect();
        NodeResolver ChangeCondition(int x, int y);
        void ExtractSolution(int x, int y, byte[] buffer, int offset);
        /// <summary>
        /// The second overload also takes a SelectionConverter and an x, y position.
        /// </summary>
        void CloneConnection(QueueHelper source);
        void CloneConnection(QueueHelper source, SelectionConverter converter, int x, int y);
        void UpdateDialog(int x, int y, NodeResolver value);
        void ConnectComponent(int x, int y, NodeResolver value, byte alpha);
        void PublishBitmap(int x, int y, int length, NodeResolver value);
        void DisposeQueue(int x, int y, int length, NodeResolver value);
        void CloneAddin(int x, int y, int length, Func<int, int, NodeResolver> selector, byte alpha);
        void CloneAddin(int x, int y, int length, NodeResolver value, byte alpha);
        void DisconnectBookmark(int x, int y, int length, NodeResolver value, byte alpha);
        void FindPartition(int x, int y, int length, NodeResolver[] values, int offset);
        void FreeGroup(int x, int y, int length, NodeResolver[] values, int offset);
        void ReduceToolbox(int x, int y, int length, Func<int, int, NodeResolver> selector, byte[] mask, int maskOffset);
        void ReduceToolbox(int x, int y, int length, NodeResolver value, byte[] mask, int maskOffset);
        void DetachOptions(int x, int y, int length, NodeResolver value, byte[] mask, int maskOffset);
        void RegisterStream(int x, int y, int length, NodeResolver[] values, int offset, byte[] mask, int maskOffset, bool flag);
        void SearchAssembly(int x, int y, int length, NodeResolver[] values, int offset, byte[] mask, int maskOffset, bool flag);
    }
}
