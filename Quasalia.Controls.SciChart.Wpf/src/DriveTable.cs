/*
 * For a SciStockChart target, copies JoinControl into LicenseDaysRemaining; any other target is
 * left untouched.
 */
using Quasalia.Controls.SciChart.Wpf;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal sealed class DriveTable : ToolboxQueue, AssemblyConverter
    {
        public DriveTable()
        {
        }

        public void CopyBuilder(object target)
        {
            var chart = target as SciStockChart;
            if (chart == null)
            {
                return;
            }

            chart.LicenseDaysRemaining = this.JoinControl;
        }
    }
}
