/*
 * Contract with one parameterless method and one taking an ActionFactory array slice positioned at
 * x and y.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface StoreToken
    {
        void CopyBuilder();

        void JoinControl(ActionFactory[] items, int offset, int x, int y, int count);
    }
}
