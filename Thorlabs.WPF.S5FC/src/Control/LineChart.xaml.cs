/*
 * A WPF chart control that plots predicted and measured current and temperature against elapsed
 * time, using four series that the constructor binds to the chart's named line series. The
 * predicted-current series is seeded with a point at zero time and zero value, both at
 * construction and after each clear. Because of that seed, a list append leaves it one point
 * longer than the predicted-temperature series, and RevisePredictionData uses that length
 * difference to keep the two aligned. Axis range and zoom changes run on the UI thread through
 * Dispatcher.Invoke; data appends do not.
 */
namespace Thorlabs.WPF.S5FC.Control
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;

    using Quasalia.Controls.SciChart.Model.DataSeries;
    using Quasalia.Controls.SciChart.Visuals.Axes;
    using Thorlabs.WPF.S5FC.Model;

    public partial class LineChart : UserControl
    {
        /// <summary>
        /// Predicted current; its first point is the zero seed, so indexes run one ahead of
        /// predicted temperature after list appends.
        /// </summary>
        private XyDataSeries<TimeSpan, double> predictionCurrentDataSeries 
            = new XyDataSeries<TimeSpan, double>();

        private XyDataSeries<TimeSpan, double> messuredCurrentDataSeries
            = new XyDataSeries<TimeSpan, double>();

        private XyDataSeries<TimeSpan, double> predictionTemperatureDataSeries 
            = new XyDataSeries<TimeSpan, double>();

        private XyDataSeries<TimeSpan, double> messuredTemperatureDataSeries
            = new XyDataSeries<TimeSpan, double>();

        public LineChart()
        {
            this.InitializeComponent();

            this.PredictionCurrentSeries.DataSeries = this.predictionCurrentDataSeries;
            this.MessuredCurrentSeries.DataSeries = this.messuredCurrentDataSeries;
            this.PredictionTemperatureSeries.DataSeries = this.predictionTemperatureDataSeries;
            this.MessuredTemperatureSeries.DataSeries = this.messuredTemperatureDataSeries;

            this.predictionCurrentDataSeries.Append(TimeSpan.FromSeconds(0), 0);
        }

        /// <summary>
        /// Adds each point to both predicted series in list order, after any points already there;
        /// nothing is cleared first.
        /// </summary>
        public void AppendPredictionData(List<StateData> predictionData)
        {
            foreach (StateData data in predictionData)
            {
                this.predictionCurrentDataSeries.Append(data.Time, data.Current);
                this.predictionTemperatureDataSeries.Append(data.Time, data.Temperature);
            }
        }

        /// <summary>
        /// Replaces both predicted series with a single point, and the zero seed is not added back,
        /// so afterwards both series are the same length.
        /// </summary>
        public void AppendPredictionData(StateData data)
        {
            this.predictionCurrentDataSeries.Clear();
            this.predictionTemperatureDataSeries.Clear();

            this.predictionCurrentDataSeries.Append(data.Time, data.Current);
            this.predictionTemperatureDataSeries.Append(data.Time, data.Temperature);
        }

        public void AddMessuredData(StateData data)
        {
            this.messuredCurrentDataSeries.Append(data.Time, data.Current);
            this.messuredTemperatureDataSeries.Append(data.Time, data.Temperature);
        }

        /// <summary>
        /// Shifts predicted points from index onward so that point index lands at the given time.
        /// Example: with current holding the seed plus 3 points and temperature holding 3, the
        /// shift is 1; for index 1 at time 5 s where temperature X[1] is 3 s, the offset is 2 s,
        /// which moves temperature X[1] and X[2] and current X[2] and X[3].
        /// </summary>
        public void RevisePredictionData(int index, TimeSpan time)
        {
            TimeSpan offset = time - this.predictionTemperatureDataSeries.XValues[index];
            int currentShift = this.predictionCurrentDataSeries.Count - this.predictionTemperatureDataSeries.Count;

            for (int i = index; i < this.predictionTemperatureDataSeries.Count; i++)
            {
                this.predictionTemperatureDataSeries.XValues[i] += offset;
                this.predictionCurrentDataSeries.XValues[i + currentShift] += offset;
            }
        }

        public void SetXAxisAutoRange(bool isAutoRange)
        {
            this.Dispatcher.Invoke(new Action(() =>
                {
                    // Always refits the X axis on every data change; Once fits it a single time
                    // and then leaves it alone.
                    this.SciChartSurface.XAxis.AutoRange = isAutoRange ? AutoRange.Always : AutoRange.Once;
                }));
        }

        public void ZoomExtents(int mode)
        {
            this.Dispatcher.Invoke(new Action(() =>
                {
                    // Mode 0 fits both axes, 1 only X and 2 only Y; any other value changes
                    // nothing.
                    if (mode == 0)
                    {
                        this.SciChartSurface.ZoomExtents();
                    }
                    else if (mode == 1)
                    {
                        this.SciChartSurface.ZoomExtentsX();
                    }
                    else if (mode == 2)
                    {
                        this.SciChartSurface.ZoomExtentsY();
                    }
                }));
        }

        public void Clear()
        {
            this.predictionCurrentDataSeries.Clear();
            this.predictionTemperatureDataSeries.Clear();

            // Restores the zero seed so the current/temperature length difference still holds for
            // later list appends and revisions.
            this.predictionCurrentDataSeries.Append(TimeSpan.FromSeconds(0), 0);

            this.messuredCurrentDataSeries.Clear();
            this.messuredTemperatureDataSeries.Clear();
        }

        public void ClearPredictionCurrentData()
        {
            this.predictionCurrentDataSeries.Clear();
            this.predictionTemperatureDataSeries.Clear();

            this.predictionCurrentDataSeries.Append(TimeSpan.FromSeconds(0), 0);
        }
    }
}
