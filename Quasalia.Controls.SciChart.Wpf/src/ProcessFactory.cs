/*
 * A parameterless double getter plus a double-to-double mapping.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface ProcessFactory
    {
        double CopyBuilder();
        double JoinControl(double value);
    }
}
