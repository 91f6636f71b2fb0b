/*
 * Blocks chart groups under a FullStandard license: a SciChartGroup target makes CopyBuilder throw
 * LicenseException. Other license types and other kinds of target pass through unchanged.
 */
using System.ComponentModel;
using Quasalia.Controls.SciChart.Wpf;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class EditorStream : ToolboxQueue, AssemblyConverter
    {
        public EditorStream()
        {
        }

        public void CopyBuilder(object target)
        {
            SciChartGroup group = target as SciChartGroup;
            if (group == null)
            {
                return;
            }

            if (this.JoinControl == Quasalia.Licensing.Core.LicenseType.FullStandard)
            {
                throw new LicenseException(typeof(SciChartGroup), group, PageScope.CopyBuilder(8875));
            }
        }
    }
}
