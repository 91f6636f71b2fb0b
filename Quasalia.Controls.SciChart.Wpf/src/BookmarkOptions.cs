/*
 * An enum with a single member whose value is zero.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal enum BookmarkOptions
    {
        firstFont = 0,
    }
}
