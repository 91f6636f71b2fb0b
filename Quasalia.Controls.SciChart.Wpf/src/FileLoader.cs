/*
 * Supplies byte arithmetic to generic chart code, with 0 as both the smallest value and the zero
 * value, and 255 as the largest. Each operation computes its result in int and casts it back to
 * byte, so results outside 0 to 255 are cut down to eight bits.
 */
using System;
namespace Quasalia.Controls.SciChart.Wpf
{
    // Operator provider that implements Byte functions. 
    internal sealed class FileLoader : ActivityStack<byte>
    {
        #region Properties

        public byte ViewReference
        {
            get { return 0; }
        }

        public byte SelectClient
        {
            get { return byte.MaxValue; }
        }

        public byte SearchOptions
        {
            get { return 0; }
        }

        #endregion

        #region Public Methods

        public byte HideDialog(byte uriInstance, byte windowCache)
        {
            return uriInstance > windowCache ? uriInstance : windowCache;
        }

        public byte DeployToolbar(byte uriInstance, byte windowCache)
        {
            return uriInstance < windowCache ? uriInstance : windowCache;
        }

        public byte HideStore(byte uriInstance, byte windowCache, byte lastKeywords)
        {
            // The two bounds may come in either order, because the smaller and the larger are
            // found before the value is compared.
            byte minValue = this.DeployToolbar(windowCache, lastKeywords);
            byte maxValue = this.HideDialog(windowCache, lastKeywords);

            return (minValue.CompareTo(uriInstance) > 0) ? minValue : (maxValue.CompareTo(uriInstance) < 0 ? maxValue : uriInstance);

        }

        public bool EnableStream(byte uriInstance)
        {
            return false;
        }

        public byte GenerateAssembly(byte uriInstance, byte windowCache)
        {
            // Both operands are promoted to int, and in an unchecked context the cast keeps the
            // low eight bits, so 3 - 5 gives 254.
            return (byte)(uriInstance - windowCache);
        }

        /// <summary>
        /// A byte is never negative, so its absolute value is the input itself.
        /// </summary>
        public byte CheckGroup(byte uriInstance)
        {
            return uriInstance;
        }

        public double OpenResource(byte uriInstance)
        {
            return uriInstance;
        }

        public byte DeployReference(byte uriInstance, byte windowCache)
        {
            return (byte)(uriInstance*windowCache);
        }

        public byte DeployReference(byte uriInstance, double windowCache)
        {
            // The product is a double, and the cast drops its fraction, so 7 scaled by 0.5 gives
            // 3.
            return (byte)(uriInstance*windowCache);
        }

        public byte PublishPciture(byte uriInstance, byte windowCache)
        {
            // In an unchecked context, 200 + 100 wraps to 44.
            return (byte)(uriInstance+windowCache);
        }

        public byte DisposeMethod(ref byte uriInstance)
        {
            // Writes the incremented value back through the reference and returns it; in an
            // unchecked context 255 wraps to 0.
            return uriInstance = (byte)(uriInstance + 1);
        }

        public byte DisposeCondition(ref byte uriInstance)
        {
            return uriInstance = (byte) (uriInstance - 1);
        }


        #endregion
    }
}
