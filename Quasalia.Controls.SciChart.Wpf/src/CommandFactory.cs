/*
 * A three-value enum that EditorLoader gets and sets through ResolveGroup.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal enum CommandFactory
    {
        firstFont,
        currentValues,
        currentId
    }
}
