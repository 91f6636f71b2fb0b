/*
 * The byte-array counterpart of AspectScope, exposing a QueueHelper instead of a SymbolQueue.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface DeviceInfo
    {
        byte[] CopyBuilder(int x, int y, int width, out int length);
        byte[] JoinControl(out int length);
        byte[] BuildMenuItem(out int length);
        QueueHelper ShowOptions { get; }
    }
}
