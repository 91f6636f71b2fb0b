/*
 * An enumeration with four consecutive values: 0 through 3.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal enum SymbolOptions
    {
        firstFont = 0,
        currentValues = 1,
        currentId = 2,
        containerInstance = 3
    }
}
