/*
 * Computes a volume-weighted average price line from a candle series and a volume series, which
 * are paired by index into Trady candles. The data's date range is cut into consecutive windows,
 * each as long as the span period or as the chart interval when that is longer. Each window's VWAP
 * values are appended in order. When the chart interval equals that period, each candle's typical
 * price is returned instead. Setting IsVisible raises PropertyChanged and then OnChanged, which
 * IndicatorChartSeriesViewModel turns into a change of its Indicator property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web.Script.Serialization;
using System.Windows.Media;
using Quasalia.Controls.SciChart.Model.DataSeries;
using Trady.Analysis;
using Trady.Analysis.Extension;
using Trady.Core;
using Trady.Core.Infrastructure;

namespace Quasalia.Controls.SciChart.Example.Examples.IWantTo.SeeFeaturedApplication.SciTrader
{
    public class VwapIndicator : IIndicator, INotifyPropertyChanged
    {
        public struct Defaults
        {
            public static readonly int LineThickness = 1;
            public static readonly Color LineColor = Colors.AliceBlue;
            public static readonly TimeSpan MarketStartTime = new TimeSpan(9, 30, 0);
            public static readonly TimeSpan SpanPeriod = TimeSpan.FromDays(1);
            public static readonly bool ResetOnMarketOpen = false;
        }

        /// <summary>
        /// Starts with an empty handler, so OnChanged() can be invoked without a null check.
        /// </summary>
        public event IndicatorOnChangedEventHandler OnChanged = () => { };

        public VwapIndicator(IndicatorManager indicatorManager, IOhlcDataSeries<DateTime, double> priceSeries, IXyDataSeries<DateTime, long> volumeData, TimeSpan spanPeriod)
        {
            IndicatorManager = indicatorManager;
            PriceSeries = priceSeries;
            VolumeSeries = volumeData;
            SpanPeriod = spanPeriod;
            ID = Guid.NewGuid();
            LineThickness = Defaults.LineThickness;
            LineColor = Defaults.LineColor;
            IsVisible = true;
        }

        /// <summary>
        /// Leaves the manager and both series null; they must be assigned before line data is read
        /// from non-empty series.
        /// </summary>
        public VwapIndicator() : this(null, null, null, VwapIndicator.Defaults.SpanPeriod)
        {

        }

        /// <summary>
        /// ScriptIgnore keeps this member out of JavaScriptSerializer output.
        /// </summary>
        [ScriptIgnore]
        public IndicatorManager IndicatorManager { get; set; }

        [ScriptIgnore]
        public static IReadOnlyDictionary<string, TimeSpan> SpanPeriods = new Dictionary<string, TimeSpan>
        {
            {"Whole Chart", TimeSpan.FromDays(365 * 100) },
            {"Day", TimeSpan.FromDays(1) }
        };

        public string Name
        {
            // Looks up the span label by value, and an unlisted SpanPeriod yields an empty label.
            // A one-day span with reset enabled gives "VWAP (Day, R)".
            get { return $"{ Type} ({ (SpanPeriods.FirstOrDefault(p => p.Value == SpanPeriod).Key) }{(ResetOnMarketOpen ? ", R" : "")})"; }
        }

        public IndicatorType Type
        {
            get { return IndicatorType.VWAP; }
        }

        /// <summary>
        /// Neither LineColor nor LineThickness raises a change event, unlike IsVisible.
        /// </summary>
        public Color LineColor { get => color; set => color = value; }
        public int LineThickness { get; set; }

        public bool IsVisible
        {
            get { return isVisible; }
            set {
                isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        [ScriptIgnore]
        public IEnumerable<double> LineData
        {
            // Recomputes on every read, and returns an empty list while hidden.
            get { return IsVisible ? getLineData() : new List<double>(); }
        }

        public double GetLastLineData()
        {
            // Ignores IsVisible and returns NaN when no window produced a value.
            var lineData = getLineData(true);
            return lineData.Count > 0 ? lineData.Last() : double.NaN;
        }

        [ScriptIgnore]
        public IXyDataSeries<DateTime, long> VolumeSeries { get; set; }

        private List<double> getLineData(bool onlyLastValue = false)
        {
            var result = new List<double>();

            var priceData = convertPriceSeriesToOhlcv(PriceSeries, VolumeSeries);
            // Candles on the first day at exactly midnight are let into the first window below. On
            // empty data this falls back to DateTime.MinValue.
            var firstDay = priceData.Select(p => p.DateTime).DefaultIfEmpty().Min().Date;

            List<double> calculateVwap(DateTime start, DateTime end)
            {
                // Windows exclude their start and include their end, so a candle on a boundary
                // belongs to the earlier window; a candle at midnight of the first day belongs to the first window.
                var ticks = priceData.Where(p => (p.DateTime > start || p.DateTime == firstDay && start == firstDay) && p.DateTime <= end);

                // Windows with zero or one candle add nothing to the result.
                if (ticks.Count() > 1)
                {
                    int? startIndex = null;
                    int? endIndex = null;

                    // For the last value only, Vwap is limited to the last two candles of each
                    // window.
                    if (onlyLastValue)
                    {
                        startIndex = ticks.Count() - 2;
                        endIndex = ticks.Count() - 1;
                    }

                    // A null tick from Trady becomes NaN, so gaps stay aligned with the other
                    // values.
                    return ticks.Vwap(null, startIndex, endIndex).ToList().ConvertAll(i => i.Tick.HasValue ? Convert.ToDouble(i.Tick.Value) : double.NaN);
                }

                return new List<double>();
            }

            if (priceData != null && priceData.Count() > 0)
            {

                var min = priceData.Select(p => p.DateTime).Min().Date;
                // Candles at 10:00 and 15:00 on one day give min at that midnight and max at the
                // next, so a one-day period runs the loop once.
                var max = priceData.Select(p => p.DateTime).Max().Date.AddDays(1);

                var period = SpanPeriod;

                // Change spanPeriod to match the chart's higher time time interval
                if (IndicatorManager.CurrentInterval > period && TimeSpan.Compare(IndicatorManager.CurrentInterval, new TimeSpan(30, 0, 0, 0, 0)) != 0)
                    period = IndicatorManager.CurrentInterval;

                // If the chart is set to 1 day interval, simply show all day calculation
                if (IndicatorManager.CurrentInterval == period)
                {
                    // If we only need last value, return it. If not, return all values up to date
                    if (onlyLastValue)
                        return priceData.Skip(priceData.Count() - 1).Select(p => Math.Round((p.High + p.Low + p.Close) / 3, 2)).ToList().ConvertAll(i => Convert.ToDouble(i));

                    // This is the typical price per candle, rounded to two decimals. High 11, low
                    // 9 and close 10.3 give 30.3 / 3 = 10.1.
                    return priceData.Select(p => Math.Round((p.High + p.Low + p.Close) / 3, 2)).ToList().ConvertAll(i => Convert.ToDouble(i));
                }

                // For each span period, find the Start-End dates
                // and take the price and volume data within it to calculate VWAP indicator
                for (DateTime d = min; d < max; d = d.Add(period))
                {
                    // Splitting at the open is only done for windows of a day or shorter.
                    if (ResetOnMarketOpen && period <= TimeSpan.FromDays(1))
                    {
                        var marketStart = d.Date.Add(VwapIndicator.Defaults.MarketStartTime);

                        // If Chart in 4 hour mode example, we must add another result for preMarket
                        if (marketStart > d && marketStart <= d.Add(period))
                        {
                            // For a four-hour window starting at 8:00, this yields windows (8:00,
                            // 9:30] and (9:30, 12:00]. VWAP restarts at the open.
                            result.AddRange(calculateVwap(d, marketStart));
                            result.AddRange(calculateVwap(marketStart, d.Add(period)));
                        }
                    }
                    else
                    {
                        result.AddRange(calculateVwap(d, d.Add(period)));

                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns an empty list when either series is null. Otherwise, index i of the price series
        /// is paired with index i of the volume series, and all values are converted to decimal.
        /// </summary>
        private IEnumerable<IOhlcv> convertPriceSeriesToOhlcv(IOhlcDataSeries priceSource, IXyDataSeries<DateTime, long> volumeSource)
        {
            var result = new List<IOhlcv>();

            if(priceSource != null && volumeSource != null)
            {
                if (priceSource.XValues.Count != volumeSource.YValues.Count)
                {
                    // Unequal lengths would pair candles with the wrong volumes, so they throw
                    // instead.
                    throw new Exception("priceSource.XValues.Count != volumeSource.YValues.Count");
                }

                var count = priceSource.XValues.Count;

                for (int i = 0; i < count; i++)
                {
                    result.Add(new Candle(
                        (DateTime)priceSource.XValues[i],
                        Convert.ToDecimal(priceSource.OpenValues[i]),
                        Convert.ToDecimal(priceSource.HighValues[i]),
                        Convert.ToDecimal(priceSource.LowValues[i]),
                        Convert.ToDecimal(priceSource.CloseValues[i]),
                        Convert.ToDecimal(volumeSource.YValues[i])
                        ));
                }
            }

            return result;
        }

        [ScriptIgnore]
        public IOhlcDataSeries<DateTime, double> PriceSeries { get; set; }
        public Guid ID { get; set; }
        public TimeSpan SpanPeriod { get; set; }
        public bool ResetOnMarketOpen { get; set; }

        public void IncreaseMainParam()
        {

        }

        public void DecreaseMainParam()
        {

        }

        public event PropertyChangedEventHandler PropertyChanged;
        private Color color;
        private bool isVisible;

        public void OnPropertyChanged([CallerMemberName] string prop = "")
        {
            // OnChanged fires only when PropertyChanged has at least one subscriber.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
                OnChanged();
            }
        }
    }
}
