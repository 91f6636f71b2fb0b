/*
 * An empty struct whose only member is a private four-value enum.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal struct CommandTable
    {
        private enum DockingPaneSet
        {
            firstFont = 0,
            currentValues = 1,
            currentId = 2,
            containerInstance = 3,
        }
    }
}
