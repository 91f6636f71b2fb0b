/*
 * Forwards the target to EditorManager.ShowLicenseMessage along with the BuildMenuItem validity
 * flag. The same JoinControl value fills both the days-remaining and the license-type parameters.
 */
using Quasalia.Licensing.Core;
using Quasalia.Controls.SciChart.Wpf;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal sealed class ConfigProvider : ToolboxQueue, AssemblyConverter
    {
        public ConfigProvider()
        {
        }

        public void CopyBuilder(object target)
        {
            EditorManager.ShowLicenseMessage(target, BuildMenuItem, this.JoinControl, this.JoinControl);
        }
    }
}
