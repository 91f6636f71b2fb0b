using System;
using Quasalia.Controls.SciChart.Model.DataSeries;
using Quasalia.Controls.SciChart.Visuals.RenderableSeries;

namespace Quasalia.Controls.SciChart.Example.Examples.IWantTo.SeeFeaturedApplication.SciTrader
{
    /// <summary>
    /// MVVM View model of a single <see cref="IRenderableSeries"/> appended to this IndicatorsChart
    /// </summary>
    /// <remarks>
    /// This is the MVVM view model, acting as an adapter between the IRenderableSeries which is a visual element
    /// and the indicator the user wants to display
    /// </remarks>
    public class IndicatorChartSeriesViewModel : ChartSeriesViewModel
    {
        public IndicatorChartSeriesViewModel(IDataSeries dataSeries, IRenderableSeries renderSeries)
            : base(dataSeries, renderSeries)
        {
        }

        private IIndicator indicator;
        public IIndicator Indicator
        {
            get => indicator;
            set
            {
                if (indicator != null) indicator.OnChanged -= IndicatorUpdated;
                indicator = value;
                // Each assignment moves the OnChanged subscription to the new indicator, so changes to it re-raise
                // PropertyChanged for Indicator.
                if (indicator != null) indicator.OnChanged += IndicatorUpdated;
            }
        }

        public void IndicatorUpdated()
        {
            OnPropertyChanged(nameof(Indicator));
        }

        /// <summary>
        /// DataSeries must be an XyDataSeries&lt;DateTime, double&gt;; any other type makes the
        /// cast throw InvalidCastException.
        /// </summary>
        public void AddValue(DateTime dateTime, double value)
        {
            ((XyDataSeries<DateTime, double>)DataSeries).Append(dateTime, value);
        }
    }
}
