/*
 * Contract over NodeResolver values and a byte buffer addressed by an offset. JoinControl takes a
 * buffer position and yields one node. The BuildMenuItem and ShowOptions overloads take either one
 * node or a slice of a node array given by start and count, and two ShowOptions overloads also
 * take a single byte or a byte range.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface RegistryInfo
    {
        int CopyBuilder { get; }

        NodeResolver JoinControl(byte[] buffer, int offset);

        void BuildMenuItem(byte[] buffer, int offset, NodeResolver node, int count);

        void BuildMenuItem(byte[] buffer, int offset, NodeResolver[] nodes, int start, int count);

        void ShowOptions(byte[] buffer, int offset, NodeResolver node, int count);

        void ShowOptions(byte[] buffer, int offset, NodeResolver[] nodes, int start, int count);

        void ShowOptions(byte[] buffer, int offset, NodeResolver[] nodes, int start, byte flag, int count);

        void ShowOptions(byte[] buffer, int offset, NodeResolver[] nodes, int start, byte[] data, int dataOffset, int count);
    }
}
