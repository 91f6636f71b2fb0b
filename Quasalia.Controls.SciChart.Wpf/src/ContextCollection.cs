/*
 * An empty struct whose only member is a private five-value enum, unusable outside it.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal struct ContextCollection
    {
        private enum CommandEditor
        {
            firstFont = 0,
            currentValues = 1,
            currentId = 2,
            containerInstance = 3,
            lineList = 4,
        }
    }
}
