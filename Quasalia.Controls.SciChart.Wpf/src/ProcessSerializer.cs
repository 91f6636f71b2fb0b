using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Calculates a "nice" range and the tick deltas for an axis with double values.
    /// </summary>
    internal class ProcessSerializer : CommandStream
    {
        /// <summary>
        /// The base used by this instance's tick calculation.
        /// </summary>
        private readonly uint _baseValue;
        private readonly double _min;
        private readonly double _max;
        private readonly int _majorDelta;
        private double _majorStep;
        private DoubleRange _niceRange;
        private double _niceSpan = double.NaN;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessSerializer"/> class.
        /// Constructor with main params
        /// </summary>
        /// <param name="min">Starting value</param>
        /// <param name="max">Maximum value</param>
        /// <param name="majorDelta">Number of minor steps in one major step</param>
        /// <param name="baseValue">Default base value for Tick calculation.</param>
        internal ProcessSerializer(double min, double max, int majorDelta, uint baseValue = 10)
        {
            if (majorDelta < 1)
            {
                // majorDelta divides the major step, so it must be at least 1.
                throw new ArgumentException("Value must be greater than or equal to 1, but was {0}.");
            }

            _min = min;
            _max = max;
            _majorDelta = majorDelta;
            _baseValue = baseValue;
            Calculate();
        }

        /// <exclude/>
        public DoubleAxisDelta AxisDelta
        {
            get
            {
                // majorDelta 5 with a major step of 10 gives minor ticks every 2.
                return new DoubleAxisDelta(_majorStep / _majorDelta, _majorStep);
            }
        }

        /// <exclude/>
        internal DoubleRange NiceRange
        {
            get { return _niceRange; }
        }

        /// <summary>
        /// Calculates the nice range and the major step
        /// </summary>
        private void Calculate()
        {
            // Get steps number
            uint count = (uint) Math.Max((int)_baseValue - 1, 1);

            // Requires max > min; a span of zero or less gives -Infinity or NaN.
            _niceSpan = GetNiceNumber(_max - _min, false);           
            // The span is split into base minus 1 parts, at least 1: span 10 with base 10 gives 10
            // / 9, about 1.1, rounded to a step of 1.
            _majorStep = GetNiceNumber(_niceSpan/count, true);

            // Get ticks as real new range
            double newMin = Math.Floor(_min / _majorStep)*_majorStep;
            // Floor and Ceiling widen the range outward to whole steps: 0.3 to 9.7 with step 1
            // gives 0 to 10.
            double newMax = Math.Ceiling(_max / _majorStep)*_majorStep;

            _niceRange = new DoubleRange(newMin, newMax);
        }

        /// <summary>
        /// Gets AxisDelta for range closer to "nice" numbers which fits argument value
        /// </summary>
        /// <param name="value">Argument value</param>
        /// <param name="isStep">This value is step</param>
        /// <returns>Closest value</returns>
        private double GetNiceNumber(double value, bool isStep)
        {
            var exp = Math.Floor(Math.Log10(value));          
            // Mantissa rounded to one decimal: 0.037 gives exp -2 and f 3.7.
            var f = Math.Round(value / Math.Pow(10, exp), 1, MidpointRounding.AwayFromZero);        
            double possibleResult = double.NaN;
            // Main part here
            if (isStep)
            {
                // Step should be equal to one of 1, 2, 5, 10
                if (f < 1.5) possibleResult = 1d;
                else if (f < 3) possibleResult = 2d;
                else if (f < 7) possibleResult = 5d;
                else possibleResult = 10d;
            }
            else
            {
                // Range can be changed to get "nice" numbers
                if (f <= 1) possibleResult = 1d;
                else if (f <= 2) possibleResult = 2d;
                else if (f <= 5) possibleResult = 5d;
                else possibleResult = 10d;
            }
            // With step 1 for 0.037, the result is 5 * 10^-2 = 0.05.
            return possibleResult * Math.Pow(10, exp);           
        }
    }
}
