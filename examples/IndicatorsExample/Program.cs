/*
 * Fills an OHLC price series and a volume series with thirty synthetic one-minute bars starting at
 * 9:30. It then builds an IndicatorManager over those same two series objects, with a one-minute
 * interval, and registers four indicators on it. The output is read back from the manager's
 * IndicatorChartSeries, not from the indicator objects created here.
 */
using System;
using System.Linq;
using System.Windows.Media;
using Quasalia.Controls.SciChart.Example.Data;
using Quasalia.Controls.SciChart.Example.Examples.IWantTo.SeeFeaturedApplication.SciTrader;
using Quasalia.Controls.SciChart.Model.DataSeries;

namespace IndicatorsExample
{
    /// <summary>
    /// Builds one day of minute bars, puts an SMA, EMA, RSI and VWAP indicator on them, appends
    /// one more bar and prints each indicator's line.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var priceSeries = new OhlcDataSeries<DateTime, double>();
            var volumeSeries = new XyDataSeries<DateTime, long>();
            var marketOpen = new DateTime(2026, 1, 5, 9, 30, 0);
            // Bars 0 to 29 run from 9:30 to 9:59, and all of them are in both series before the
            // manager is built over them.
            for (int i = 0; i < 30; i++)
                Append(priceSeries, volumeSeries, MakeBar(marketOpen, i));

            var manager = new IndicatorManager(priceSeries, volumeSeries) { CurrentInterval = TimeSpan.FromMinutes(1) };
            manager.AddIndicatorToChart(manager.CreateSmaIndicator(10, Colors.Orange, 1));
            manager.AddIndicatorToChart(manager.CreateEmaIndicator(10, Colors.Yellow, 1));
            manager.AddIndicatorToChart(manager.CreateRsiIndicator(14, Colors.Violet, 1));
            manager.AddIndicatorToChart(manager.CreateVwapIndicator(TimeSpan.FromDays(1), Colors.AliceBlue, 1, false));

            // The bar goes into the price and volume series first; then each indicator appends its
            // latest value.
            var bar = MakeBar(marketOpen, 30);
            Append(priceSeries, volumeSeries, bar);
            manager.AddIndicatorsData(bar);

            Console.WriteLine("Last close: " + bar.Close.ToString("F2"));
            foreach (IndicatorChartSeriesViewModel series in manager.IndicatorChartSeries)
            {
                var values = ((XyDataSeries<DateTime, double>)series.DataSeries).YValues;
                // Skip(Count - 5) keeps the last five values; with fewer than five the count is
                // negative, nothing is skipped, and all of them are printed.
                Console.WriteLine($"{series.Indicator.Name}: {string.Join(" ", values.Skip(values.Count - 5).Select(v => v.ToString("F2")))}");
            }
        }

        private static PriceBar MakeBar(DateTime marketOpen, int minute)
        {
            // A rising trend of 0.2 a minute plus a sine swing of up to 3: minute 0 gives 100.00,
            // and minute 30 gives 106 + 3 * sin(10), about 104.37, which is the printed last
            // close.
            double close = 100 + minute * 0.2 + 3 * Math.Sin(minute / 3.0);
            // Open sits 0.5 below close, and high and low sit 1 on either side of it; volume steps
            // from 1000 to 1600 and repeats every seven minutes.
            return new PriceBar(marketOpen.AddMinutes(minute), close - 0.5, close + 1, close - 1, close, 1000 + 100 * (minute % 7));
        }

        /// <summary>
        /// Both series get one point at the bar's time, so their indexes stay in step.
        /// </summary>
        private static void Append(IOhlcDataSeries<DateTime, double> priceSeries, IXyDataSeries<DateTime, long> volumeSeries, PriceBar bar)
        {
            priceSeries.Append(bar.DateTime, bar.Open, bar.High, bar.Low, bar.Close);
            volumeSeries.Append(bar.DateTime, bar.Volume);
        }
    }
}
