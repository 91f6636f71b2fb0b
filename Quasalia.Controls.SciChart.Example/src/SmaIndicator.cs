/*
 * Produces a simple moving average line for PeriodIndicator. The window is re-averaged from
 * scratch for each bar, so the work grows with the number of closes times the period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quasalia.Controls.SciChart.Model.DataSeries;

namespace Quasalia.Controls.SciChart.Example.Examples.IWantTo.SeeFeaturedApplication.SciTrader
{
    /// <summary>
    /// Simple moving average: the mean of the last Period closes.
    /// </summary>
    public class SmaIndicator : PeriodIndicator
    {
        public SmaIndicator(IndicatorManager indicatorManager, IOhlcDataSeries<DateTime, double> priceSeries, int period)
            : base(indicatorManager, priceSeries, period)
        {
        }

        public override IndicatorType Type
        {
            get { return IndicatorType.SMA; }
        }

        protected override List<double> Calculate(IList<double> closes, int period)
        {
            var result = new List<double>();
            for (int i = 0; i < closes.Count; i++)
            {
                // The window covers closes i + 1 - period through i. For example, period 3 with
                // closes 1, 2, 3, 6 gives NaN, NaN, 2, 11 / 3 ≈ 3.67.
                result.Add(i + 1 < period ? double.NaN : closes.Skip(i + 1 - period).Take(period).Average());
            }
            return result;
        }
    }
}
