/*
 * The byte-buffer counterpart of ActivityAttribute for NodeResolver values, with the same members;
 * QueueHelper gets and sets one through InsertDeployment and ExitReference.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface AspectCollection
    {
        int CopyBuilder { get; }
        NodeResolver JoinControl(byte[] buffer, int offset);
        void BuildMenuItem(byte[] buffer, int offset, NodeResolver value, int count);
        void ShowOptions(byte[] buffer, int offset, NodeResolver value);
        void ResolveGroup(byte[] buffer, int offset, NodeResolver[] values, int count, byte[] mask, int maskOffset, bool flag, int stride);
    }
}
