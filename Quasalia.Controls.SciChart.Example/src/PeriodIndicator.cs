/*
 * Serves as the base for indicators whose line is recomputed from the price series on every read.
 * LineData and GetLastLineData both go through getLineData, which passes PriceSeries.CloseValues
 * and Period to the derived Calculate. Nothing is cached, so each read costs a full pass over the
 * closes. Setting IsVisible or Period raises PropertyChanged and then OnChanged. Properties marked
 * ScriptIgnore are skipped by JavaScriptSerializer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web.Script.Serialization;
using System.Windows.Media;
using Quasalia.Controls.SciChart.Model.DataSeries;

namespace Quasalia.Controls.SciChart.Example.Examples.IWantTo.SeeFeaturedApplication.SciTrader
{
    /// <summary>
    /// An indicator computed from the close prices over a period of bars (SMA, EMA, RSI). Its
    /// line holds one value per price bar, NaN where the period is not yet filled.
    /// </summary>
    public abstract class PeriodIndicator : IIndicator, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts with an empty handler, so OnChanged() can be invoked without a null check.
        /// </summary>
        public event IndicatorOnChangedEventHandler OnChanged = () => { };

        protected PeriodIndicator(IndicatorManager indicatorManager, IOhlcDataSeries<DateTime, double> priceSeries, int period)
        {
            IndicatorManager = indicatorManager;
            PriceSeries = priceSeries;
            Period = period;
            ID = Guid.NewGuid();
            // Here PropertyChanged has no subscriber yet, so setting Period and IsVisible in the
            // constructor raises no events.
            IsVisible = true;
        }

        [ScriptIgnore]
        public IndicatorManager IndicatorManager { get; set; }

        public abstract IndicatorType Type { get; }

        public string Name
        {
            // For example, an EMA indicator with period 20 is named "EMA (20)".
            get { return $"{Type} ({Period})"; }
        }

        public Color LineColor { get; set; }
        public int LineThickness { get; set; }

        public bool IsVisible
        {
            get { return isVisible; }
            set
            {
                isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        public int Period
        {
            get { return period; }
            set
            {
                period = value;
                OnPropertyChanged(nameof(Period));
            }
        }

        [ScriptIgnore]
        public IEnumerable<double> LineData
        {
            // A hidden indicator yields an empty sequence rather than NaNs, so no points are
            // produced. GetLastLineData does not check visibility.
            get { return IsVisible ? getLineData() : new List<double>(); }
        }

        public double GetLastLineData()
        {
            var lineData = getLineData();
            // Returns NaN when there are no closes or no series. Otherwise it returns the last
            // value, which is itself NaN until the period is filled.
            return lineData.Count > 0 ? lineData.Last() : double.NaN;
        }

        [ScriptIgnore]
        public IOhlcDataSeries<DateTime, double> PriceSeries { get; set; }

        [ScriptIgnore]
        public IXyDataSeries<DateTime, long> VolumeSeries { get; set; }

        public Guid ID { get; set; }

        public void IncreaseMainParam()
        {
            Period++;
        }

        /// <summary>
        /// The period stays at least one bar.
        /// </summary>
        public void DecreaseMainParam()
        {
            if (Period > 1)
                Period--;
        }

        private List<double> getLineData()
        {
            // Without a price series the line is empty. CloseValues is read anew on each call, so
            // bars appended to the series are included.
            return PriceSeries == null ? new List<double>() : Calculate(PriceSeries.CloseValues, Period);
        }

        /// <summary>
        /// Returns one value per close price.
        /// </summary>
        protected abstract List<double> Calculate(IList<double> closes, int period);

        public event PropertyChangedEventHandler PropertyChanged;
        private bool isVisible;
        private int period;

        /// <summary>
        /// CallerMemberName fills prop with the caller's name when the argument is omitted,
        /// although the setters pass it explicitly. OnChanged fires only when PropertyChanged has a
        /// subscriber, so listeners attached only to OnChanged are not notified.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string prop = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
                OnChanged();
            }
        }
    }
}
