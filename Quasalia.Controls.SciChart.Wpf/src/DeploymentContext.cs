/*
 * Computes one integer from three integer arguments.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface DeploymentContext
    {
        int CopyBuilder(int first, int second, int third);
    }
}
