/*
 * A single-member enumeration set to 0x3fffffff, which is 1073741823, or int.MaxValue shifted
 * right by one bit.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal enum ViewSite
    {
        firstFont = 0x3fffffff
    }
}
