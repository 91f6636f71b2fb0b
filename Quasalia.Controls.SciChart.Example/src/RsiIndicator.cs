/*
 * Produces the relative strength index line from close prices. Calculate makes one pass over the
 * closes and carries the running average gain and average loss between bars.
 */
using System;
using System.Collections.Generic;
using Quasalia.Controls.SciChart.Model.DataSeries;

namespace Quasalia.Controls.SciChart.Example.Examples.IWantTo.SeeFeaturedApplication.SciTrader
{
    /// <summary>
    /// Relative strength index, 0 to 100: 100 - 100 / (1 + average gain / average loss) over
    /// Period close-to-close changes, the averages smoothed by (previous × (Period - 1) + change)
    /// / Period after the first Period changes.
    /// </summary>
    public class RsiIndicator : PeriodIndicator
    {
        public RsiIndicator(IndicatorManager indicatorManager, IOhlcDataSeries<DateTime, double> priceSeries, int period)
            : base(indicatorManager, priceSeries, period)
        {
        }

        public override IndicatorType Type
        {
            get { return IndicatorType.RSI; }
        }

        protected override List<double> Calculate(IList<double> closes, int period)
        {
            var result = new List<double>();
            double averageGain = 0;
            double averageLoss = 0;
            for (int i = 0; i < closes.Count; i++)
            {
                // The first bar has no previous close, so its change is 0 and it adds nothing to
                // either average.
                double change = i == 0 ? 0 : closes[i] - closes[i - 1];
                double gain = Math.Max(change, 0);
                double loss = Math.Max(-change, 0);
                // Indices 1 to period each add change / period. At i == period the averages are
                // therefore the plain means of the first period changes. Later bars switch to the
                // smoothed update.
                if (i <= period)
                {
                    averageGain += gain / period;
                    averageLoss += loss / period;
                }
                else
                {
                    averageGain = (averageGain * (period - 1) + gain) / period;
                    averageLoss = (averageLoss * (period - 1) + loss) / period;
                }

                // The first period outputs are NaN. When averageLoss is 0 the result is 100 with
                // no division. For example, an average gain of 2 and an average loss of 1 give 100
                // - 100 / 3 ≈ 66.7.
                if (i < period)
                    result.Add(double.NaN);
                else
                    result.Add(averageLoss == 0 ? 100 : 100 - 100 / (1 + averageGain / averageLoss));
            }
            return result;
        }
    }
}
