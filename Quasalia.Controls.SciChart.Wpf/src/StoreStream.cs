/*
 * Contract that checks and fetches nodes by index and takes a node array with an offset and a
 * rectangle.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface StoreStream
    {
        bool CopyBuilder(int index);
        NodeResolver JoinControl(int index);

        void BuildMenuItem(NodeResolver[] nodes, int offset, int x, int y, int width, int height);
    }
}
