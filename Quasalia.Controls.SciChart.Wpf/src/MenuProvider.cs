/*
 * AttachXmlFile's value defaults to 0; AllocateToolbox returns a LineService and two doubles.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface MenuProvider
    {
        void AttachXmlFile(int value = 0);
        ControlDictionary.LineService AllocateToolbox(out double x, out double y);
    }
}
