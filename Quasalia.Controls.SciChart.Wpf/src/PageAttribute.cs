/*
 * Reads and writes bytes addressed by x and y, one at a time or through a buffer with an offset
 * and count; the single write also returns a byte.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface PageAttribute
    {
        byte CopyBuilder(int x, int y);
        byte JoinControl(int x, int y, byte value);
        void BuildMenuItem(int x, int y, byte[] buffer, int offset, int count);
        void ShowOptions(int x, int y, byte[] buffer, int offset, int count);
        void ResolveGroup(int x, int y, byte[] buffer, int offset, int count);
        void TestSelection(int x, int y, byte[] buffer, int offset, int count);
        void PublishStub(int x, int y, byte[] buffer, int offset, int count);
    }
}
