/*
 * Takes double coordinates with an index, returns integer x, y pairs, and gets or sets a
 * DatabaseEventArgs that adjusts coordinates in place.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface ImageType
    {
        void CopyBuilder(double x, double y, int index);
        void JoinControl(out int x, out int y);
        void BuildMenuItem();
        DatabaseEventArgs ShowOptions();
        void ShowOptions(DatabaseEventArgs transform);
        void ResolveGroup(double x, double y, int index);
        void TestSelection(out int x, out int y);
    }
}
