/*
 * Reads and writes ActionFactory values in float buffers at an offset. There are counted variants,
 * and a masked variant that takes a stride; CopyBuilder exposes an integer.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface ActivityAttribute
    {
        int CopyBuilder { get; }
        ActionFactory JoinControl(float[] buffer, int offset);
        void BuildMenuItem(float[] buffer, int offset, ActionFactory value, int count);
        void ShowOptions(float[] buffer, int offset, ActionFactory value);
        void ResolveGroup(float[] buffer, int offset, ActionFactory[] values, int count, byte[] mask, int maskOffset, bool flag, int stride);
    }
}
