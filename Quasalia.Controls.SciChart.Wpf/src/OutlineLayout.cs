/*
 * A mutable value type holding three public integer fields.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal struct OutlineLayout
    {
        public int firstFont;
        public int currentValues;
        public int currentId;
    }
}
