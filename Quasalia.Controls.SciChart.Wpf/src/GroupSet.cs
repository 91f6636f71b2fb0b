/*
 * Supplies DateTime arithmetic to generic chart code by working on tick counts. DateTime.MinValue
 * has a tick count of zero, so it serves as both the smallest value and the zero value. Results
 * are rebuilt with the tick constructor, which throws ArgumentOutOfRangeException when the count
 * is below zero or above DateTime.MaxValue's count.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    // Operator provider that implements DateTime functions. 
    internal sealed class GroupSet : ActivityStack<DateTime>
    {
        #region Properties

        public DateTime ViewReference
        {
            get { return DateTime.MinValue; }
        }

        public DateTime SelectClient
        {
            get { return DateTime.MaxValue; }
        }

        public DateTime SearchOptions
        {
            get { return DateTime.MinValue; }
        }

        #endregion

        #region Public Methods

        public DateTime HideDialog(DateTime uriInstance, DateTime windowCache)
        {
            // Only ticks are compared, so the Kind of each value has no effect on the result.
            return uriInstance.Ticks > windowCache.Ticks ? uriInstance : windowCache;
        }

        public DateTime DeployToolbar(DateTime uriInstance, DateTime windowCache)
        {
            return uriInstance.Ticks < windowCache.Ticks ? uriInstance : windowCache;
        }

        public DateTime HideStore(DateTime uriInstance, DateTime windowCache, DateTime lastKeywords)
        {
            // The bounds may come in either order, because the earlier and the later are found
            // first.
            DateTime minValue = this.DeployToolbar(windowCache, lastKeywords);
            DateTime maxValue = this.HideDialog(windowCache, lastKeywords);

            return (minValue.CompareTo(uriInstance) > 0) ? minValue : (maxValue.CompareTo(uriInstance) < 0) ? maxValue : uriInstance;

        }

        public bool EnableStream(DateTime uriInstance)
        {
            return false;
        }

        public DateTime GenerateAssembly(DateTime uriInstance, DateTime windowCache)
        {
            // Subtracting a later date from an earlier one gives negative ticks, and the
            // constructor then throws.
            return new DateTime(uriInstance.Ticks - windowCache.Ticks);
        }

        public DateTime CheckGroup(DateTime uriInstance)
        {
            return uriInstance;
        }

        public double OpenResource(DateTime uriInstance)
        {
            // Tick counts this large go past the 2^53 range that a double holds exactly, so
            // neighbouring ticks can map to the same double.
            return uriInstance.Ticks;
        }

        public DateTime DeployReference(DateTime uriInstance, DateTime windowCache)
        {
            return new DateTime(uriInstance.Ticks*windowCache.Ticks);
        }

        public DateTime DeployReference(DateTime uriInstance, double windowCache)
        {
            // The cast to long truncates the scaled tick count toward zero before the date is
            // built.
            return new DateTime((long) (uriInstance.Ticks*windowCache));
        }

        public DateTime PublishPciture(DateTime uriInstance, DateTime windowCache)
        {
            // The two tick counts are summed as though both were spans, so the call throws when
            // the sum passes DateTime.MaxValue's count.
            return new DateTime(uriInstance.Ticks + windowCache.Ticks);
        }

        public DateTime DisposeMethod(ref DateTime uriInstance)
        {
            return new DateTime(uriInstance.Ticks + 1);
        }

        public DateTime DisposeCondition(ref DateTime uriInstance)
        {
            return new DateTime(uriInstance.Ticks - 1);
        }

        #endregion
    }
}
