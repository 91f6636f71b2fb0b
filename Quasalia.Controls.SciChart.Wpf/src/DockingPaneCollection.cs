/*
 * A plain enum with three sequential values.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal enum DockingPaneCollection
    {
        firstFont,
        currentValues,
        currentId
    }
}
