/*
 * Generic class that adds only a public parameterless constructor to its base.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal class ControlResolver<TValue> : DatabaseContext<TValue>
    {
        public ControlResolver() {}
    }
}
