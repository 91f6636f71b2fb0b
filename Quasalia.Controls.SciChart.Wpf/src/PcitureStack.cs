/*
 * Four values 0, 1, 2 and 4, declared without the Flags attribute.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal enum PcitureStack
    {
        firstFont = 0,
        currentValues = 1,
        currentId = 2,
        containerInstance = 4,
    }
}
