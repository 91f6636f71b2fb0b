/*
 * Supplies decimal arithmetic to generic chart code, using decimal's full range for the smallest
 * and largest values and 0 for zero. Decimal operators throw OverflowException instead of
 * wrapping, in checked and unchecked contexts alike, so out-of-range sums, differences and
 * products fail loudly.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    // Operator provider that implements Decimal functions. 
    internal sealed class PaneLoader : ActivityStack<decimal>
    {
        #region Properties

        public decimal ViewReference
        {
            // Setting all three 32-bit parts, with a negative sign and a scale of zero, gives the
            // largest magnitude a decimal holds, which equals decimal.MinValue.
            get { return new decimal(-1, -1, -1, true, 0); }
        }

        public decimal SelectClient
        {
            // The same bits with a positive sign equal decimal.MaxValue.
            get { return new decimal(-1, -1, -1, false, 0); }
        }

        public decimal SearchOptions
        {
            get { return 0; }
        }

        #endregion

        #region Public Methods

        public decimal HideDialog(decimal uriInstance, decimal windowCache)
        {
            return uriInstance > windowCache ? uriInstance : windowCache;
        }

        public decimal DeployToolbar(decimal uriInstance, decimal windowCache)
        {
            return uriInstance < windowCache ? uriInstance : windowCache;
        }

        public decimal HideStore(decimal uriInstance, decimal windowCache, decimal lastKeywords)
        {
            // The bounds may come in either order, because the smaller and the larger are found
            // first.
            decimal minValue = this.DeployToolbar(windowCache, lastKeywords);
            decimal maxValue = this.HideDialog(windowCache, lastKeywords);

            return (minValue.CompareTo(uriInstance) > 0) ? minValue : (maxValue.CompareTo(uriInstance) < 0 ? maxValue : uriInstance);

        }

        public bool EnableStream(decimal uriInstance)
        {
            return false;
        }

        public decimal GenerateAssembly(decimal uriInstance, decimal windowCache)
        {
            return uriInstance - windowCache;
        }

        public decimal CheckGroup(decimal uriInstance)
        {
            return Math.Abs(uriInstance);
        }

        public double OpenResource(decimal uriInstance)
        {
            // Decimal keeps 28 to 29 significant digits, but double keeps only about 15 to 17, so
            // digits beyond that are rounded away.
            return (double) uriInstance;
        }

        public decimal DeployReference(decimal uriInstance, decimal windowCache)
        {
            return uriInstance*windowCache;
        }

        public decimal DeployReference(decimal uriInstance, double windowCache)
        {
            // Casting the double throws OverflowException when it is NaN, infinite or outside
            // decimal's range.
            return uriInstance*(decimal) windowCache;
        }

        public decimal PublishPciture(decimal uriInstance, decimal windowCache)
        {
            return uriInstance + windowCache;
        }

        public decimal DisposeMethod(ref decimal uriInstance)
        {
            // The compound assignment writes the new value back through the reference before
            // returning it.
            return uriInstance += 1;
        }

        public decimal DisposeCondition(ref decimal uriInstance)
        {
            return uriInstance -= 1;
        }

        #endregion
    }
}
