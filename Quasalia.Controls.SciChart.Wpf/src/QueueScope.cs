/*
 * For an AxisBase target, sets IsLicenseValid to true only under a Trial or FullPremium license,
 * so FullStandard and every expired or invalid type mark the axis invalid. Other targets are
 * ignored.
 */
using Quasalia.Controls.SciChart.Wpf;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal sealed class QueueScope : ToolboxQueue, AssemblyConverter
    {
        public QueueScope()
        {
        }

        public void CopyBuilder(object target)
        {
            Quasalia.Controls.SciChart.Visuals.Axes.AxisBase axis = target as Quasalia.Controls.SciChart.Visuals.Axes.AxisBase;
            if (axis == null)
            {
                return;
            }

            axis.IsLicenseValid = this.JoinControl == Quasalia.Licensing.Core.LicenseType.Trial || this.JoinControl == Quasalia.Licensing.Core.LicenseType.FullPremium;
        }
    }
}
