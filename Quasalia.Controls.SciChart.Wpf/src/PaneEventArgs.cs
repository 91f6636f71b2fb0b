/*
 * Bundles gradient stops, two doubles and an int array; Equals matches on oe, currentValues and
 * the firstFont length, while firstFont itself is compared by array reference and of is not
 * compared.
 */
using System.Windows.Media;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class PaneEventArgs
    {
        public GradientStop[] firstFont;
        public double oe;
        public double currentValues;
        public int[] of;

        public PaneEventArgs()
        {
        }

        public override bool Equals(object obj)
        {
            bool result = false;
            PaneEventArgs other = obj as PaneEventArgs;
            if (other != null)
            {
                // Both firstFont arrays must be non-null, as Length is read before the comparison.
                result = other.oe.Equals(oe)
                    && other.currentValues.Equals(currentValues) &&
                    other.firstFont.Length.Equals(firstFont.Length) &&
                    other.firstFont.Equals(firstFont);
            }
            return result;
        }
    }
}
