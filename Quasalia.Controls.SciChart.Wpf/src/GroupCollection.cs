/*
 * Four-value enum that EditorLoader gets and sets through PublishStub.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal enum GroupCollection
    {
        firstFont,
        currentValues,
        currentId,
        containerInstance
    }
}
