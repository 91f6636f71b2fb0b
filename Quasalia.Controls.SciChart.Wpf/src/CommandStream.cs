/*
 * Exposes a single DoubleAxisDelta through its AxisDelta property.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface CommandStream
    {
        DoubleAxisDelta AxisDelta { get; }
    }
}
