/*
 * Produces an ActionFactory and NodeResolver values, derives a NodeResolver from another with a
 * double, and carries four settable integers.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface PcitureService
    {
        ActionFactory CopyBuilder();
        NodeResolver JoinControl();
        NodeResolver BuildMenuItem(NodeResolver value, double factor);
        int ShowOptions { get; set; }
        int ResolveGroup { get; set; }
        int TestSelection { get; set; }
        int PublishStub { get; set; }
    }
}
