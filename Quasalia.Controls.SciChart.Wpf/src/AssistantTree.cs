/*
 * Maps one double value to another through CopyBuilder.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface AssistantTree
    {
        double CopyBuilder(double value);
    }
}
