/*
 * A two-valued enumeration with the values 0 and 1.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal enum VectorList
    {
        firstFont = 0,
        currentValues = 1
    }
}
