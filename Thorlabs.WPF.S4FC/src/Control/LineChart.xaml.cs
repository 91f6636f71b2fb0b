/*
 * A WPF chart control that plots predicted and measured curves of current or power and of
 * temperature against elapsed time. Callers append prediction points in bulk or as one replacing
 * point, and add measured points one at a time. RevisePredictionData shifts the tail of the
 * prediction to the right in time. Clear and ClearPredictionCurrentData reset the series and seed
 * the current/power prediction with a (0, 0) point. Axis range and zoom calls go through the
 * Dispatcher, so they may be made from a non-UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Thorlabs.WPF.S4FC.Model;
using Thorlabs.WPF.S4FC.Common;
using Quasalia.Controls.SciChart;
using Quasalia.Controls.SciChart.Model.DataSeries;
using Quasalia.Controls.SciChart.Visuals;
using Quasalia.Controls.SciChart.Visuals.Axes;

namespace Thorlabs.WPF.S4FC.Control
{
    /// <summary>
    /// LineChart.xaml 的交互逻辑
    /// </summary>
    public partial class LineChart : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Each series uses TimeSpan X values and double Y values. The current/power series hold
        /// current when AdjustCurrent is true and power otherwise, so their content depends on that
        /// setting at the time each point is appended.
        /// </summary>
        XyDataSeries<TimeSpan, double> predictionCurrentDataSeries = new XyDataSeries<TimeSpan, double>() { SeriesName = "PredictionCurrent|PredictionPower" };
        XyDataSeries<TimeSpan, double> messuredCurrentDataSeries = new XyDataSeries<TimeSpan, double>() { SeriesName = "MessuredCurrent|MessuredPower" };
        XyDataSeries<TimeSpan, double> predictionTemperatureDataSeries = new XyDataSeries<TimeSpan, double>() { SeriesName = "PredictionTemperature" };
        XyDataSeries<TimeSpan, double> messuredTemperatureDataSeries = new XyDataSeries<TimeSpan, double>() { SeriesName = "MessuredTemperature" };

        private bool _isAutoScale = true;
        /// <summary>
        /// Sets both the initial visible width of the time axis and the smallest span the user can
        /// zoom to.
        /// </summary>
        private TimeSpan _minimalZoomConstrain = TimeSpan.FromSeconds(10);
        /// <summary>
        /// 是否显示电流
        /// </summary>
        public bool AdjustCurrent { get { return S4FCSpecs.AdjustCurrentNotMW; }  }

        public bool IsAutoScale
        {
            get { return _isAutoScale; }
            set
            {
                // Skipping unchanged values means bindings are notified only on a real change.
                if (value == _isAutoScale)
                {
                    return;
                }
                _isAutoScale = value;
                RaisePropertyChanged("IsAutoScale");
            }
        }

        public LineChart()
        {
            SciChartSurface.SetRuntimeLicenseKey("<LicenseContract>\n" +
            "            <Customer>Example Customer</Customer>\n" +
            "            <OrderId>YOUR-ORDER-ID</OrderId>\n" +
            "            <LicenseCount>1</LicenseCount>\n" +
            "            <IsTrialLicense>false</IsTrialLicense>\n" +
            "            <SupportExpires>01/01/2000 00:00:00</SupportExpires>\n" +
            "            <ProductCode>YOUR-PRODUCT-CODE</ProductCode>\n" +
            "            <KeyCode>YOUR-SCICHART-LICENSE-KEY</KeyCode>\n" +
            "               </LicenseContract>");
            // The four series fields are attached only after InitializeComponent, because the
            // named series controls exist only from that point.
            InitializeComponent();
            PredictionCurrentSeries.DataSeries = predictionCurrentDataSeries;
            MessuredCurrentSeries.DataSeries = messuredCurrentDataSeries;
            PredictionTemperatureSeries.DataSeries = predictionTemperatureDataSeries;
            MessuredTemperatureSeries.DataSeries = messuredTemperatureDataSeries;
            TimeSpanAxis.VisibleRange = new TimeSpanRange(TimeSpan.Zero, _minimalZoomConstrain);
            TimeSpanAxis.MinimalZoomConstrain = _minimalZoomConstrain;
        }
        /// <summary>
        /// LIV演算法演算結果，追加進繪圖Series裡
        /// </summary>
        /// <param name="predictionData"></param>
        public void AppendPredictionData(List<StateData> predictionData)
        {
            foreach (var point in predictionData)
            {
                // Appends to the existing points without clearing, so repeated calls extend the
                // prediction.
                predictionCurrentDataSeries.Append(point.Time, AdjustCurrent ? point.Current : point.Power);
                predictionTemperatureDataSeries.Append(point.Time, point.Temperature);
            }
        }

        public void AppendPredictionData(StateData data)
        {
            // Unlike the list overload, this one replaces the whole prediction with a single point
            // and adds no (0, 0) seed, so the two prediction series end up the same length.
            predictionCurrentDataSeries.Clear();
            predictionTemperatureDataSeries.Clear();
            predictionCurrentDataSeries.Append(data.Time, AdjustCurrent ? data.Current : data.Power);
            predictionTemperatureDataSeries.Append(data.Time, data.Temperature);
        }

        /// <summary>
        /// 每次擷取到實際數據，追加進dataSeris
        /// </summary>
        /// <param name="data"></param>
        public void AddMessuredData(StateData data)
        {
            messuredCurrentDataSeries.Append(data.Time, AdjustCurrent ? data.Current : data.Power);
            messuredTemperatureDataSeries.Append(data.Time, data.Temperature);
        }
        /// <summary>
        /// 驅動電流到最大值，LIV線會往右平移
        /// </summary>
        public void RevisePredictionData(int index, TimeSpan time)
        {
            // Shifts every prediction point from index onward by the gap between time and the
            // temperature X value at index. For example, if that X value is 30 s and time is 40 s,
            // each later point moves 10 s to the right.
            TimeSpan lastTime = time - predictionTemperatureDataSeries.XValues[index];
            // The current/power series can hold extra leading points, such as the (0, 0) seed from
            // Clear. The offset lines up its indices with the temperature series. For example,
            // with 6 versus 5 points and index 2, temperature points 2 to 4 and current points 3
            // to 5 are shifted.
            int offset = predictionCurrentDataSeries.Count - predictionTemperatureDataSeries.Count;
            for (int i = index; i < predictionTemperatureDataSeries.Count; i++)
            {
                predictionTemperatureDataSeries.XValues[i] += lastTime;
                predictionCurrentDataSeries.XValues[i + offset] += lastTime;
            }
        }

        public void SetXAxisAutoRange(bool isAutoRange)
        {
            Dispatcher.Invoke(() => {
                // Always keeps the X range following the data. Once fits it a single time and then
                // leaves it alone.
                SciChartSurface.XAxis.AutoRange = isAutoRange ? AutoRange.Always : AutoRange.Once;
            });
        }

        /// <summary>
        /// 將圖片中的X軸和Y軸設定為最大值和最小值
        /// </summary>
        public void ZoomExtents(int mode)
        {
            Dispatcher.Invoke(() => {
                // Mode 0 fits both axes, 1 fits only X, 2 fits only Y, and any other value does
                // nothing.
                if (mode == 0)
                    SciChartSurface.ZoomExtents();
                else if (mode == 1)
                    SciChartSurface.ZoomExtentsX();
                else if (mode == 2)
                    SciChartSurface.ZoomExtentsY();
            });

        }
        /// <summary>
        /// 清空并初始化繪圖LIV數據
        /// </summary>
        public void Clear()
        {
            predictionCurrentDataSeries.Clear();
            predictionTemperatureDataSeries.Clear();
            // Seeds the prediction with a point at the origin. This extra point is what
            // RevisePredictionData's offset accounts for.
            predictionCurrentDataSeries.Append(TimeSpan.FromSeconds(0), 0);
            messuredCurrentDataSeries.Clear();
            messuredTemperatureDataSeries.Clear();
            // The time axis is reset to its initial 0 to 10 s window only when auto scaling is on.
            // Otherwise the user's current view is kept.
            if (IsAutoScale)
            {
                Dispatcher.Invoke(() =>
                {
                    TimeSpanAxis.VisibleRange = new TimeSpanRange(TimeSpan.Zero, _minimalZoomConstrain);
                });
            }
        }

        /// <summary>
        /// Resets only the prediction series, leaving measured data and the axis untouched.
        /// </summary>
        public void ClearPredictionCurrentData()
        {
            predictionCurrentDataSeries.Clear();
            predictionTemperatureDataSeries.Clear();
            predictionCurrentDataSeries.Append(TimeSpan.FromSeconds(0), 0);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
