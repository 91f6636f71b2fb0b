/*
 * Contract with one parameterless method and one that takes a node array slice plus a width and a
 * height.
 */
using System.Security;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface SelectionDesigner
    {
        void ResolveImage();

        void OpenComponent(NodeResolver[] nodes, int offset, int count, int width, int height);
    }
}
