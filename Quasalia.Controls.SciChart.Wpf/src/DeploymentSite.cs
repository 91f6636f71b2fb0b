/*
 * Applies the license to a renderable series; any target that is not a BaseRenderableSeries is
 * ignored. The series is marked valid only under Trial or FullPremium, and FullStandard makes the
 * call throw a LicenseException that names the series type.
 */
using Quasalia.Controls.SciChart.Wpf;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal sealed class DeploymentSite : ToolboxQueue, AssemblyConverter
    {
        public DeploymentSite()
        {
        }

        public void CopyBuilder(object target)
        {
            Quasalia.Controls.SciChart.Visuals.RenderableSeries.BaseRenderableSeries series = target as Quasalia.Controls.SciChart.Visuals.RenderableSeries.BaseRenderableSeries;
            if (series == null)
            {
                return;
            }

            // The flag is set before the FullStandard check, so a FullStandard series is left
            // marked invalid even when a caller catches the exception.
            series.IsLicenseValid = this.JoinControl == Quasalia.Licensing.Core.LicenseType.Trial || this.JoinControl == Quasalia.Licensing.Core.LicenseType.FullPremium;
            if (this.JoinControl == Quasalia.Licensing.Core.LicenseType.FullStandard)
            {
                throw new System.ComponentModel.LicenseException(typeof(Quasalia.Controls.SciChart.Wpf.SciChartGroup), series, string.Format(PageScope.CopyBuilder(7614), series.GetType().Name));
            }
        }
    }
}
