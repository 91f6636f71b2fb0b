/*
 * An enumeration with three consecutive values: 0, 1 and 2.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal enum RegistryInvoker
    {
        firstFont = 0,
        currentValues = 1,
        currentId = 2
    }
}
