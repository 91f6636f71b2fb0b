/*
 * Supplies Int16 arithmetic to generic chart code, using short's own range for the smallest and
 * largest values and 0 for zero. Each operation computes in int and casts back to short, so
 * results outside -32768 to 32767 are cut down to sixteen bits.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    // Operator provider that implements Int16 functions. 
    internal sealed class LineStack : ActivityStack<short>
    {
        #region Properties

        public short ViewReference
        {
            get { return short.MinValue; }
        }

        public short SelectClient
        {
            get { return short.MaxValue; }
        }

        public short SearchOptions
        {
            get { return 0; }
        }

        #endregion

        #region Public Methods

        public short HideDialog(short uriInstance, short windowCache)
        {
            return uriInstance > windowCache ? uriInstance : windowCache;
        }

        public short DeployToolbar(short uriInstance, short windowCache)
        {
            return uriInstance < windowCache ? uriInstance : windowCache;
        }

        public short HideStore(short uriInstance, short windowCache, short lastKeywords)
        {
            // The bounds may come in either order, because the smaller and the larger are found
            // first.
            short minValue = this.DeployToolbar(windowCache, lastKeywords);
            short maxValue = this.HideDialog(windowCache, lastKeywords);

            return (minValue.CompareTo(uriInstance) > 0) ? minValue : (maxValue.CompareTo(uriInstance) < 0 ? maxValue : uriInstance);

        }

        public bool EnableStream(short uriInstance)
        {
            return false;
        }

        public short GenerateAssembly(short uriInstance, short windowCache)
        {
            return (short)(uriInstance - windowCache);
        }

        public short CheckGroup(short uriInstance)
        {
            // Math.Abs throws OverflowException for -32768, because its positive counterpart does
            // not fit in a short.
            return Math.Abs(uriInstance);
        }

        public double OpenResource(short uriInstance)
        {
            return uriInstance;
        }

        public short DeployReference(short uriInstance, short windowCache)
        {
            // In an unchecked context, 300 * 300 = 90000 keeps its low sixteen bits and gives
            // 24464.
            return (short)(uriInstance*windowCache);
        }

        public short DeployReference(short uriInstance, double windowCache)
        {
            // The double product loses its fraction in the cast, so 7 scaled by 0.5 gives 3 and -7
            // scaled by 0.5 gives -3.
            return (short)(uriInstance*windowCache);
        }

        public short PublishPciture(short uriInstance, short windowCache)
        {
            return (short)(uriInstance+windowCache);
        }

        public short DisposeMethod(ref short uriInstance)
        {
            // Writes the result back through the reference; in an unchecked context 32767 wraps to
            // -32768.
            return uriInstance = (short)(uriInstance + 1);
        }

        public short DisposeCondition(ref short uriInstance)
        {
            // In an unchecked context, decrementing -32768 wraps to 32767.
            return uriInstance = (short)(uriInstance - 1);
        }

        #endregion
    }
}
