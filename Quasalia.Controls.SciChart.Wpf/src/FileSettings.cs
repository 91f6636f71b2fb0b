/*
 * A parameterless call plus one taking two doubles and a LineService.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface FileSettings
    {
        void CopyBuilder();
        void JoinControl(double x, double y, ControlDictionary.LineService service);
    }
}
