/*
 * A plain enum with two sequential values.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal enum PartitionTree
    {
        firstFont = 0,
        currentValues = 1,
    }
}
