/*
 * Manages the line series that show technical indicators computed from one shared OHLC price
 * series and one volume series. Factory methods build SMA, RSI, EMA and VWAP indicators tied to
 * those series. AddIndicatorToChart turns an indicator into a styled line series view model and
 * adds it to IndicatorChartSeries. The CollectionChanged handler on that master collection copies
 * each entry into the price-pane or RSI-pane collection. Updating an indicator means deleting it
 * by ID and adding it again, so the pane collections follow through the same handler.
 * IndicatorsChangedEvent tells listeners after additions and deletions.
 */
using Quasalia.Controls.SciChart.ChartModifiers;
using Quasalia.Controls.SciChart.Example.Data;
using Quasalia.Controls.SciChart.Model.DataSeries;
using Quasalia.Controls.SciChart.Visuals.RenderableSeries;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Quasalia.Controls.SciChart.Example.Examples.IWantTo.SeeFeaturedApplication.SciTrader
{
    public class IndicatorManager
    {
        /// <summary>
        /// The callback carries no arguments, so listeners must query the manager (for example
        /// GetIndicators) to learn what changed.
        /// </summary>
        public delegate void IndicatorsChanged();

        private IOhlcDataSeries<DateTime, double> priceSeries;
        private IXyDataSeries<DateTime, long> volumeSeries;
        /// <summary>
        /// Master list of indicator view models; the two collections below are derived from it.
        /// </summary>
        private ObservableCollection<IChartSeriesViewModel> indicatorChartSeries = new ObservableCollection<IChartSeriesViewModel>();
        /// <summary>
        /// This class changes this collection and the RSI one only in IndicatorCollectionChanged,
        /// as a mirror of the master list.
        /// </summary>
        private ObservableCollection<IChartSeriesViewModel> indicatorPriceChartSeries = new ObservableCollection<IChartSeriesViewModel>();
        private ObservableCollection<IChartSeriesViewModel> indicatorRsiChartSeries = new ObservableCollection<IChartSeriesViewModel>();
        /// <summary>
        /// Starts true; the setter pushes the value onto every indicator currently in the master
        /// list.
        /// </summary>
        private bool isAllIndicatorsVisible = true;
        public event IndicatorsChanged IndicatorsChangedEvent;

        public IndicatorManager(IOhlcDataSeries<DateTime, double> priceSeries, IXyDataSeries<DateTime, long> volumeSeries)
        {
            this.priceSeries = priceSeries;
            this.volumeSeries = volumeSeries;
            
            // From here on, every add or remove on the master collection is routed into the price
            // or RSI collection.
            IndicatorChartSeries.CollectionChanged += new NotifyCollectionChangedEventHandler(IndicatorCollectionChanged);
        }

        public ObservableCollection<IChartSeriesViewModel> IndicatorChartSeries
        {
            get { return indicatorChartSeries; }
            set { indicatorChartSeries = value; }
        }

        public ObservableCollection<IChartSeriesViewModel> IndicatorPriceChartSeries
        {
            get { return indicatorPriceChartSeries; }
        }

        public ObservableCollection<IChartSeriesViewModel> IndicatorRsiChartSeries
        {
            get { return indicatorRsiChartSeries; }
        }

        /// <summary>
        /// Entries that are not IndicatorChartSeriesViewModel are ignored.
        /// </summary>
        private void IndicatorCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var newItem in e.NewItems)
                {
                    if (newItem is IndicatorChartSeriesViewModel)
                    {
                        // An RSI indicator goes to the RSI collection, and every other type (SMA,
                        // EMA, VWAP) goes to the price collection.
                        if ((newItem as IndicatorChartSeriesViewModel).Indicator.Type != IndicatorType.RSI)
                            indicatorPriceChartSeries.Add(newItem as IndicatorChartSeriesViewModel);
                        else
                            indicatorRsiChartSeries.Add(newItem as IndicatorChartSeriesViewModel);
                    }
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (var oldItem in e.OldItems)
                {
                    if (oldItem is IndicatorChartSeriesViewModel)
                    {
                        // Routing uses the same type test as on add, so an entry is removed from
                        // the collection it was put in.
                        if ((oldItem as IndicatorChartSeriesViewModel).Indicator.Type != IndicatorType.RSI)
                            indicatorPriceChartSeries.Remove(oldItem as IndicatorChartSeriesViewModel);
                        else
                            indicatorRsiChartSeries.Remove(oldItem as IndicatorChartSeriesViewModel);
                    }
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                throw new NotImplementedException("Action NotifyCollectionChangedAction.Replace in IndicatorManager.IndicatorCollectionChanged NOT implemented!");
            }            
            if (e.Action == NotifyCollectionChangedAction.Move)
            {
                throw new NotImplementedException("Action NotifyCollectionChangedAction.Move in IndicatorManager.IndicatorCollectionChanged NOT implemented!");
            }            
        }

        public IOhlcDataSeries<DateTime, double> PriceSeries
        {
            get { return priceSeries; }
            set { priceSeries = value; }
        }

        public IXyDataSeries<DateTime, long> VolumeSeries
        {
            get { return volumeSeries; }
            set { volumeSeries = value; }
        }

        public bool IsAllIndicatorsVisible
        {
            get 
            { 
                return isAllIndicatorsVisible; 
            }
            // Assigning the same value again still reapplies it to all indicators.
            set 
            {
                isAllIndicatorsVisible = value;
                UpdateIndicatorsVisibility();
            }
        }

        public TimeSpan CurrentInterval { get; set; }

        /// <summary>
        /// Loops over a ToList snapshot of the master collection; lines follow through the
        /// IsVisible binding set up in AddIndicatorToChart.
        /// </summary>
        void UpdateIndicatorsVisibility()
        {
            foreach (var item in IndicatorChartSeries.ToList())
            {
                if(item is IndicatorChartSeriesViewModel)
                    (item as IndicatorChartSeriesViewModel).Indicator.IsVisible = IsAllIndicatorsVisible;
            }
        }

        /// <summary>
        /// Returns null when no price series is set; AddIndicatorToChart ignores null, so passing
        /// the result straight through is harmless.
        /// </summary>
        public SmaIndicator CreateSmaIndicator(int period, Color lineColor, int lineThickness)
        {
            if (priceSeries != null)
            {
                SmaIndicator imSma = new SmaIndicator(this, priceSeries, period)
                {
                    LineColor = lineColor,
                    LineThickness = lineThickness,
                };
                return imSma;
            }
            else
                return null;
        }

        public RsiIndicator CreateRsiIndicator(int period, Color lineColor, int lineThickness)
        {
            if (priceSeries != null)
            {
                RsiIndicator imRsi = new RsiIndicator(this, priceSeries, period)
                {
                    LineColor = lineColor,
                    LineThickness = lineThickness,
                };
                return imRsi;
            }
            else
                return null;
        }

        public EmaIndicator CreateEmaIndicator(int period, Color lineColor, int lineThickness)
        {
            if (priceSeries != null)
            {
                EmaIndicator imEma = new EmaIndicator(this, priceSeries, period)
                {
                    LineColor = lineColor,
                    LineThickness = lineThickness,
                };
                return imEma;
            }
            else
                return null;
        }

        /// <summary>
        /// VWAP needs volume as well as price, so either series being null yields null.
        /// </summary>
        public VwapIndicator CreateVwapIndicator(TimeSpan spanPeriod, Color lineColor, int lineThickness, bool resetOnMarketOpen)
        {
            if (priceSeries != null && volumeSeries != null)
            {
                VwapIndicator imVwap = new VwapIndicator(this, priceSeries, volumeSeries, spanPeriod)
                {
                    LineColor = lineColor,
                    LineThickness = lineThickness,
                    ResetOnMarketOpen = resetOnMarketOpen,
                };
                return imVwap;
            }
            else
                return null;
        }

        /// <summary>
        /// Fills any missing series or manager from this manager and builds an XY series pairing
        /// the price X values with the indicator's LineData. It wraps this in a view model, adds it
        /// to the master collection (which routes it to a pane), then raises
        /// IndicatorsChangedEvent. A null indicator does nothing and raises no event.
        /// </summary>
        public void AddIndicatorToChart(IIndicator indicator)
        {
            if (indicator != null)
            {
                if (indicator.PriceSeries == null)
                    indicator.PriceSeries = priceSeries;
                if (indicator.VolumeSeries == null)
                    indicator.VolumeSeries = volumeSeries;
                if (indicator.IndicatorManager == null)
                    indicator.IndicatorManager = this;

                // A fresh data series is built on every call, so re-adding an indicator recomputes
                // its whole line from LineData.
                XyDataSeries<DateTime, double> dataSeries = new XyDataSeries<DateTime, double>();                
                dataSeries.SeriesName = indicator.Name;
                dataSeries.Append(indicator.PriceSeries.XValues, indicator.LineData);

                FastLineRenderableSeries indicatorRenderableSeries = new FastLineRenderableSeries();
                SeriesValueModifier.SetIsSeriesValueModifierEnabled(indicatorRenderableSeries, false);

                // Color, thickness and MinMax resampling are applied through a style created for
                // this one series.
                Style style = new Style(typeof(FastLineRenderableSeries));
                style.Setters.Add(new Setter(FastLineRenderableSeries.SeriesColorProperty, indicator.LineColor));
                style.Setters.Add(new Setter(FastLineRenderableSeries.StrokeThicknessProperty, indicator.LineThickness));
                style.Setters.Add(new Setter(FastLineRenderableSeries.ResamplingModeProperty, Numerics.ResamplingMode.MinMax));
                indicatorRenderableSeries.Style = style;

                // Ties the line's visibility to the indicator's IsVisible, which is how
                // IsAllIndicatorsVisible reaches the chart.
                Binding bindingVisible = new Binding("IsVisible");
                bindingVisible.Source = indicator;
                indicatorRenderableSeries.SetBinding(FastLineRenderableSeries.IsVisibleProperty, bindingVisible);

                IndicatorChartSeriesViewModel imChartSeries = new IndicatorChartSeriesViewModel(dataSeries, indicatorRenderableSeries)
                {
                    Indicator = indicator
                };

                // Adding here runs IndicatorCollectionChanged synchronously, so the pane
                // collections are updated before the event below fires.
                indicatorChartSeries.Add(imChartSeries);

                if (IndicatorsChangedEvent != null)
                    IndicatorsChangedEvent();
            }
        }
        
        /// <summary>
        /// Used after PriceSeries or VolumeSeries are replaced: each indicator gets the new series
        /// and is rebuilt. The snapshot is needed because UpdateIndicator removes and re-adds
        /// entries while the loop runs; each rebuilt entry moves to the end of the master list.
        /// </summary>
        internal void ReloadAllIndicators()
        {
            foreach (var item in IndicatorChartSeries.ToList())
            {
                if (item is IndicatorChartSeriesViewModel)
                {
                    (item as IndicatorChartSeriesViewModel).Indicator.PriceSeries = PriceSeries;
                    (item as IndicatorChartSeriesViewModel).Indicator.VolumeSeries = VolumeSeries;
                    UpdateIndicator((item as IndicatorChartSeriesViewModel).Indicator);
                }
            }
        }

        /// <summary>
        /// Delete then add, so IndicatorsChangedEvent can fire twice: once for the removal if the
        /// ID was found, and once for the addition.
        /// </summary>
        public void UpdateIndicator(IIndicator indicator)
        {
            DeleteIndicator(indicator.ID);
            AddIndicatorToChart(indicator);
        }

        /// <summary>
        /// Removes every entry whose indicator has this ID, raising the event once per match, and
        /// detaches the view model's IndicatorUpdated handler from the indicator's OnChanged. An
        /// unknown ID changes nothing and raises no event.
        /// </summary>
        public void DeleteIndicator(Guid id)
        {
            foreach (var item in IndicatorChartSeries.ToList())
            {
                if (item is IndicatorChartSeriesViewModel)
                {
                    if ((item as IndicatorChartSeriesViewModel).Indicator.ID == id)
                    {
                        indicatorChartSeries.Remove(item);
                        (item as IndicatorChartSeriesViewModel).Indicator.OnChanged -= (item as IndicatorChartSeriesViewModel).IndicatorUpdated;
                        if (IndicatorsChangedEvent != null)
                            IndicatorsChangedEvent();
                    }
                }
            }
        }

        /// <summary>
        /// Removes entries one at a time so each removal goes through the Remove branch of the
        /// handler and also empties the pane collections. The event is raised once at the end, even
        /// when there was nothing to delete.
        /// </summary>
        public void DeleteAllIndicators()
        {
            foreach (var item in IndicatorChartSeries.ToList())
            {
                if (item is IndicatorChartSeriesViewModel)
                {
                    indicatorChartSeries.Remove(item);
                    (item as IndicatorChartSeriesViewModel).Indicator.OnChanged -= (item as IndicatorChartSeriesViewModel).IndicatorUpdated;
                }
            }
            if (IndicatorsChangedEvent != null)
                IndicatorsChangedEvent();
        }

        /// <summary>
        /// Returns a new list in master-collection order, so callers can change it without touching
        /// the chart.
        /// </summary>
        public IList<IIndicator> GetIndicators()
        {
            IList<IIndicator> imIndicatorList = new List<IIndicator>();
            foreach (var item in IndicatorChartSeries.ToList())
            {
                if (item is IndicatorChartSeriesViewModel)
                {
                    imIndicatorList.Add((item as IndicatorChartSeriesViewModel).Indicator);
                }
            }
            return imIndicatorList;
        }

        /// <summary>
        /// For a new bar, appends to each indicator's line a point at the bar's time holding the
        /// indicator's GetLastLineData value.
        /// </summary>
        public void AddIndicatorsData(PriceBar p)
        {
            foreach (var item in IndicatorChartSeries.ToList())
            {
                if (item is IndicatorChartSeriesViewModel)
                {
                    (item as IndicatorChartSeriesViewModel).AddValue(p.DateTime, (item as IndicatorChartSeriesViewModel).Indicator.GetLastLineData());
                }
            }
        }
    }
}
