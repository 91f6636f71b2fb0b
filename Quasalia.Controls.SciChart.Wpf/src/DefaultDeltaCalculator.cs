/*
 * Holds the shared default delta calculator: Instance builds one DefaultDeltaCalculator on first
 * read and reuses it, keeping the base class's ProcessSerializer calculation unchanged.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal class DefaultDeltaCalculator : DeltaCalculatorBase
    {
        private static DeltaCalculatorBase baseInstance;

        protected DefaultDeltaCalculator()
        {
        }

        // ReSharper disable once InconsistentNaming
        internal static DeltaCalculatorBase Instance
        {
            get
            {
                return baseInstance ?? (baseInstance = new DefaultDeltaCalculator());
            }
        }
    }
}
