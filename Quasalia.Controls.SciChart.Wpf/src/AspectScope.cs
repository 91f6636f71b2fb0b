/*
 * Returns float arrays with their lengths through out parameters and exposes a SymbolQueue.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface AspectScope
    {
        float[] CopyBuilder(int x, int y, int width, out int length);
        float[] JoinControl(out int length);
        float[] BuildMenuItem(out int length);
        SymbolQueue ShowOptions { get; }
    }
}
