/*
 * An integer getter plus a strided bulk call over NodeResolver arrays.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface Command
    {
        int CopyBuilder();
        void JoinControl(EditorType type, NodeResolver[] values, int start, int count, int stride);
    }
}
