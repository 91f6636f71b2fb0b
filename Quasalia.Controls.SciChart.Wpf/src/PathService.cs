/*
 * Same shape as ImageType, but JoinControl hands back floats and TestSelection doubles;
 * ShowOptions gets or sets the DatabaseEventArgs.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface PathService
    {
        void CopyBuilder(double x, double y, int index);
        void JoinControl(out float x, out float y);
        void BuildMenuItem();
        DatabaseEventArgs ShowOptions();
        void ShowOptions(DatabaseEventArgs transform);
        void ResolveGroup(double x, double y, int index);
        void TestSelection(out double x, out double y);
    }
}
