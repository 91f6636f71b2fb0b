/*
 * Presents four point series as one series of open-high-low-close points, indexed in step with the
 * close series. Each input that is an ActivatorDictionary is read through its cached value loader;
 * any other input is read through its points' Y. X values come from the close series: its own X
 * loader, or index plus XBaseIndex when that loader is null, or the close points' X when the close
 * series is not an ActivatorDictionary.
 */
using Quasalia.Controls.SciChart.Model.DataSeries;

namespace Quasalia.Controls.SciChart.Wpf {
    internal class PartitionList : Quasalia.Controls.SciChart.Model.DataSeries.GenericPointSeriesBase<Quasalia.Controls.SciChart.Model.DataSeries.OhlcSeriesPoint> {
        private readonly Quasalia.Controls.SciChart.Model.DataSeries.IPointSeries openSeries;
        private readonly Quasalia.Controls.SciChart.Model.DataSeries.IPointSeries highSeries;
        private readonly Quasalia.Controls.SciChart.Model.DataSeries.IPointSeries lowSeries;
        private readonly Quasalia.Controls.SciChart.Model.DataSeries.IPointSeries closeSeries;
        private bool useIndexAsX;
        private int xBaseIndex;
        private readonly SymbolLoader<double> xValues;
        private readonly SymbolLoader<double> openValues;
        private readonly SymbolLoader<double> highValues;
        private readonly SymbolLoader<double> lowValues;
        private readonly SymbolLoader<double> closeValues;
        public PartitionList(Quasalia.Controls.SciChart.Model.DataSeries.IPointSeries openSeries, Quasalia.Controls.SciChart.Model.DataSeries.IPointSeries highSeries, Quasalia.Controls.SciChart.Model.DataSeries.IPointSeries lowSeries, Quasalia.Controls.SciChart.Model.DataSeries.IPointSeries closeSeries) {
            this.openSeries = openSeries;
            this.highSeries = highSeries;
            this.lowSeries = lowSeries;
            this.closeSeries = closeSeries;
            // Loaders are cached once here; a series that is not an ActivatorDictionary leaves its
            // loader null and is read point by point in the indexer.
            ActivatorDictionary open = openSeries as ActivatorDictionary;
            openValues = open != null ? open.BuildMenuItem : null;
            ActivatorDictionary high = highSeries as ActivatorDictionary;
            highValues = high != null ? high.BuildMenuItem : null;
            ActivatorDictionary low = lowSeries as ActivatorDictionary;
            lowValues = low != null ? low.BuildMenuItem : null;
            ActivatorDictionary close = closeSeries as ActivatorDictionary;
            // Only the close series sets the X source, so useIndexAsX stays false unless it is an
            // ActivatorDictionary with a null X loader.
            if (close != null) {
                xValues = close.JoinControl;
                useIndexAsX = xValues == null;
                xBaseIndex = close.XBaseIndex;
                closeValues = close.BuildMenuItem;
            }
        }
        /// <summary>
        /// Length comes from the close series alone; the other series are read at the same index.
        /// </summary>
        public override int Count {
            get {
                return closeSeries.Count;
            }
        }
        public override Quasalia.Controls.SciChart.Model.DataSeries.IPoint this[int index] {
            get {
                // Index mode example: xBaseIndex 100 and index 3 give x 103.
                double x = useIndexAsX ? index + xBaseIndex : xValues != null ? xValues[index] : closeSeries[index].X;
                double open = openValues != null ? openValues[index] : openSeries[index].Y;
                double high = highValues != null ? highValues[index] : highSeries[index].Y;
                Quasalia.Controls.SciChart.Model.DataSeries.GenericPoint2D<Quasalia.Controls.SciChart.Model.DataSeries.OhlcSeriesPoint> point = new Quasalia.Controls.SciChart.Model.DataSeries.GenericPoint2D<Quasalia.Controls.SciChart.Model.DataSeries.OhlcSeriesPoint>(x, new Quasalia.Controls.SciChart.Model.DataSeries.OhlcSeriesPoint(open, high, lowValues != null ? lowValues[index] : lowSeries[index].Y, closeValues != null ? closeValues[index] : closeSeries[index].Y));
                return point;
            }
        }
        /// <summary>
        /// Takes the lowest low and highest high over points where neither value is NaN. If no
        /// point qualifies, the range stays at double.MaxValue to double.MinValue.
        /// </summary>
        public override DoubleRange GetYRange() {
            int pointCount = Count;
            double min = double.MaxValue;
            double max = double.MinValue;
            for (int i = 0; i < pointCount; ++i) {
                double high = highValues != null ? highValues[i] : highSeries[i].Y;
                double low = lowValues != null ? lowValues[i] : lowSeries[i].Y;
                if (!double.IsNaN(high)) {
                    if (!double.IsNaN(low)) {
                        min = min < low ? min : low;
                        max = max > high ? max : high;
                        // Once a valid point is seen, the loop bound is cut to highSeries.Count
                        // where that is shorter, so iteration stays within the close and high series.
                        pointCount = System.Math.Min(pointCount, highSeries.Count);
                    }
                }
            }
            return new DoubleRange(min, max);
        }
    }
}
