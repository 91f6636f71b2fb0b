/*
 * Declares a common contract for chart indicators. Each indicator reports which of four kinds it
 * is, takes price and volume series as input, exposes its computed line values and styling, and
 * announces changes through a parameterless OnChanged event alongside INotifyPropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

using Quasalia.Controls.SciChart.Model.DataSeries;

namespace Quasalia.Controls.SciChart.Example.Examples.IWantTo.SeeFeaturedApplication.SciTrader
{
    public enum IndicatorType
    {
        SMA,
        EMA,
        RSI,
        VWAP
    }

    /// <summary>
    /// Carries no arguments, so handlers must read the indicator's own properties to learn its new
    /// state.
    /// </summary>
    public delegate void IndicatorOnChangedEventHandler();

    // Base indicator interface
    public interface IIndicator : System.ComponentModel.INotifyPropertyChanged
    {
        #region Properties

        IndicatorManager IndicatorManager { get; set; }

        IndicatorType Type { get; }

        /// <summary>
        /// Settable, unlike Type and Name, so the identifier can be assigned from outside the
        /// indicator.
        /// </summary>
        Guid ID { get; set; }

        string Name { get; }

        // Line color
        Color LineColor { get; set; }

        // Line thickness
        int LineThickness { get; set; }

        bool IsVisible { get; set; }

        // Stock data series
        IOhlcDataSeries<DateTime, double> PriceSeries { get; set; }

        // Calculated indicator line data
        IEnumerable<double> LineData { get; }

        // Volume data series
        IXyDataSeries<DateTime, long> VolumeSeries { get; set; }
        #endregion

        double GetLastLineData();

        // Increase main parameter
        void IncreaseMainParam();

        // Decrease main parameter
        void DecreaseMainParam();

        /// <summary>
        /// Raised separately from PropertyChanged, which carries the changed property's name.
        /// </summary>
        event IndicatorOnChangedEventHandler OnChanged;
    }

}
