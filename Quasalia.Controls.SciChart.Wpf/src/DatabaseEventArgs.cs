/*
 * Adjusts an x, y pair of doubles in place through ref parameters.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface DatabaseEventArgs
    {
        void CopyBuilder(ref double x, ref double y);
    }
}
