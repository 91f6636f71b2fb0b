using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Calculates a "nice" range and the tick deltas for an axis with Int64 values.
    /// </summary>
    internal class DeploymentOptions
    {
        /// <summary>
        /// The base used by this instance's tick calculation.
        /// </summary>
        private readonly uint _baseValue;
        private readonly long _min;
        private readonly long _max;
        private readonly int _majorDelta;
        private long _niceSpan;
        private long _majorStep;
        private Tuple<long, long> _niceRange;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeploymentOptions"/> class.
        /// Constructor with main params
        /// </summary>
        /// <param name="min">Starting value</param>
        /// <param name="max">Maximum value</param>
        /// <param name="majorDelta">Number of minor steps in one major step</param>
        /// <param name="baseValue">Default base value for Tick calculation.</param>
        internal DeploymentOptions(long min, long max, int majorDelta, uint baseValue = 10)
        {
            if (majorDelta < 1)
            {
                // majorDelta divides the major step in AxisDelta, so it must be at least 1.
                throw new ArgumentException("Value must be greater than or equal to 1, but was {0}.");
            }
            _min = min;
            _max = max;
            _majorDelta = majorDelta;
            _baseValue = baseValue;
            Calculate();
        }

        /// <exclude/>
        public Tuple<long, long> AxisDelta
        {
            // Integer division: a major step of 5 with majorDelta 2 gives a minor step of 2.
            get { return new Tuple<long, long>(_majorStep/_majorDelta, _majorStep); }
        }

        /// <exclude/>
        internal Tuple<long, long> NiceRange
        {
            get { return _niceRange; }
        }

        /// <summary>
        /// Calculates the nice range and the major step
        /// </summary>
        /// <exclude/>
        private void Calculate()
        {
            // Get steps number
            uint count = (uint) Math.Max((int)_baseValue - 1, 1);

            // max must exceed min: a span of 0 or less gives a log of -Infinity or NaN.
            _niceSpan = GetNiceNumber(_max - _min, false);
            // With base 10 the nice span is split into 9 parts: span 100 gives 100 / 9 = 11,
            // rounded to a step of 10.
            _majorStep = GetNiceNumber(Math.Max(_niceSpan/count, 1L), true);
            
            // Get ticks as real new range
            var newMin = _min/_majorStep*_majorStep;
            // Integer division truncates toward zero, so each end is moved one step outward when
            // needed.
            if (newMin > _min) newMin -= _majorStep;
            var newMax = _max/_majorStep*_majorStep;
            if (newMax < _max) newMax += _majorStep;

            _niceRange = Tuple.Create(newMin, newMax);
        }

        /// <summary>
        /// Gets AxisDelta for range closer to "nice" numbers which fits argument value
        /// </summary>
        /// <param name="value">Argument value</param>
        /// <param name="isStep">This value is step</param>
        /// <returns>Closest value</returns>
        private long GetNiceNumber(long value, bool isStep)
        {
            // Splits the value into mantissa and power of ten: 370 gives exp 2 and mantissa 3.7.
            var exp = Math.Floor(Math.Log10(value));
            var mantissa = Math.Round(value / Math.Pow(10, exp), 1, MidpointRounding.AwayFromZero);
            long possibleResult;
            // Main part here
            if (isStep)
            {   
                // Step should be equal to one of 1, 2, 5, 10
                if (mantissa < 1.5) possibleResult = 1L;
                else if (mantissa < 3) possibleResult = 2L;
                else if (mantissa < 7) possibleResult = 5L;
                else possibleResult = 10L;
            }
            else
            {
                // Range can be altered to get "nice" numbers
                if (mantissa <= 1) possibleResult = 1L;
                else if (mantissa <= 2) possibleResult = 2L;
                else if (mantissa <= 5) possibleResult = 5L;
                else possibleResult = 10L;
            }
            
            // A negative exp makes the cast to long give 0, so values below 1 yield 0.
            return possibleResult * (long) Math.Pow(10, exp);
        }
    }
}
