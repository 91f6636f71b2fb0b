/*
 * Supplies logarithmic-axis tick spacing through lazily created singleton providers derived from
 * MemoryList. CommandStack overrides the base factory so that each request builds a DialogInfo. At
 * construction, DialogInfo turns the data min and max into a whole-decade range and into major and
 * minor deltas, read back through s_ and ViewReference. DeploymentResolver is a second singleton
 * that adds nothing to its base.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class CommandStack : MemoryList
    {
        private static MemoryList instance;

        protected CommandStack()
            : base()
        {
        }

        /// <summary>
        /// The singleton instance of the provider
        /// </summary>
        internal static MemoryList HideDialog
        {
            get { return instance ?? (instance = new CommandStack()); }
        }

        protected override IconScope SearchOptions(double min, double max, int minorsPerMajor, uint maxAutoTicks)
        {
            return new DialogInfo(min, max, minorsPerMajor, maxAutoTicks);
        }
    }

    internal class DialogInfo : IconScope
    {
        private readonly int minorsPerMajor;
        /// <summary>
        /// The tick budget used by this instance's delta calculation.
        /// </summary>
        private readonly uint autoTickCount;

        private DoubleRange range;
        private double majorDelta;
        private double minorDelta;

        internal DialogInfo(double min, double max, int minorsPerMajor, uint maxAutoTicks = 10)
        {
            if (minorsPerMajor < 1)
                throw new ArgumentException("MinorsPerMajor must be greater than or equal to 2");

            this.minorsPerMajor = minorsPerMajor;
            autoTickCount = maxAutoTicks;
            this.CalculateDelta(min, max);
        }

        public DoubleAxisDelta ViewReference
        {
            get
            {
                return new DoubleAxisDelta(this.minorDelta, this.majorDelta);
            }
        }

        internal DoubleRange s_
        {
            get
            {
                return this.range;
            }
        }

        private void CalculateDelta(double min, double max)
        {
            double maxExponent = Math.Ceiling(Math.Log10(max));
            double minExponent = Math.Floor(Math.Log10(Math.Abs(min)));
            // For min 5 and max 2000 the exponents are 4 and 0, giving 4 decades and a range of 1
            // to 10000; a negative min adds the exponents instead of subtracting them, and at
            // least one decade is always kept.
            double decades = Math.Max(Math.Abs(Math.Sign(min) == -1 ? maxExponent + minExponent : maxExponent - minExponent), 1.0);
            double rangeMax = Math.Pow(10, maxExponent);
            double rangeMin = rangeMax / Math.Pow(10, decades);

            this.range = new DoubleRange(rangeMin, rangeMax);
            this.majorDelta = CalculateMajorDelta(minExponent, maxExponent, autoTickCount);
            this.minorDelta = this.majorDelta / this.minorsPerMajor;
        }

        private static double CalculateMajorDelta(double minExponent, double maxExponent, uint tickCount)
        {
            double exponent = Component.bpi((Math.Abs(maxExponent - minExponent) / tickCount));
            // Math.Max keeps the exponent at least 1, so the major delta is never below 10; the
            // minor delta splits it by minorsPerMajor, e.g. 10 / 5 = 2.
            return Math.Pow(10, Math.Max(1, exponent));
        }
    }

    internal class DeploymentResolver : MemoryList
    {
        private static MemoryList instance;

        protected DeploymentResolver()
            : base()
        {
        }

        /// <summary>
        /// The singleton instance of the provider
        /// </summary>
        internal static MemoryList HideDialog
        {
            get { return instance ?? (instance = new DeploymentResolver()); }
        }
    }
}
