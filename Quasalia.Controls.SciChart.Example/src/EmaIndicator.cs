/*
 * Produces an exponential moving average line from close prices. PeriodIndicator calls Calculate
 * with the series' closes and the current Period, and Calculate makes a single pass that carries
 * the running average from bar to bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quasalia.Controls.SciChart.Model.DataSeries;

namespace Quasalia.Controls.SciChart.Example.Examples.IWantTo.SeeFeaturedApplication.SciTrader
{
    /// <summary>
    /// Exponential moving average with weight 2 / (Period + 1), starting from the mean of the
    /// first Period closes.
    /// </summary>
    public class EmaIndicator : PeriodIndicator
    {
        public EmaIndicator(IndicatorManager indicatorManager, IOhlcDataSeries<DateTime, double> priceSeries, int period)
            : base(indicatorManager, priceSeries, period)
        {
        }

        public override IndicatorType Type
        {
            get { return IndicatorType.EMA; }
        }

        protected override List<double> Calculate(IList<double> closes, int period)
        {
            var result = new List<double>();
            // For period 9 the weight is 2 / 10 = 0.2, so each new close moves the average a fifth
            // of the way toward itself.
            double weight = 2.0 / (period + 1);
            double ema = double.NaN;
            for (int i = 0; i < closes.Count; i++)
            {
                // Values before the period is filled stay NaN. For example, with period 3 (weight
                // 0.5) and closes 1, 2, 3, 6 the output is NaN, NaN, 2 (the mean of the first
                // three), then 2 + (6 - 2) × 0.5 = 4.
                if (i + 1 == period)
                    ema = closes.Take(period).Average();
                else if (i + 1 > period)
                    ema += (closes[i] - ema) * weight;
                result.Add(ema);
            }
            return result;
        }
    }
}
