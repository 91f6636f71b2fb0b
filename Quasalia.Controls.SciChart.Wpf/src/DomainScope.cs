/*
 * A plain enum with two sequential values.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal enum DomainScope
    {
        firstFont,
        currentValues,
    }
}
