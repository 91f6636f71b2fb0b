/*
 * Point series that stacks resampled member series when read. Each indexed read sums the previous
 * series' Y at that index as the band bottom, adds the current series' Y for the top, and keeps
 * the current series' X. Example: previous Ys 2 and 3 with current 4 give a point spanning 5 to 9.
 * Count and indices come from the current series, so every previous series needs at least that
 * many points.
 */
using System.Collections.Generic;
using System.Linq;
using Quasalia.Controls.SciChart.Common.Helpers;
using Quasalia.Controls.SciChart.Model.DataSeries;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class FileQueue : GenericPointSeriesBase<XyySeriesPoint>
    {
        private readonly List<IPointSeries> previousPointSeries;
        private readonly IPointSeries pointSeries;

        public FileQueue(IPointSeries pointSeries, List<IPointSeries> previousPointSeries)
        {
            this.pointSeries = pointSeries;
            this.previousPointSeries = previousPointSeries;
        }

        public List<IPointSeries> GenerateAssembly
        {
            get { return previousPointSeries; }
        }

        public override IPoint this[int index]
        {
            get
            {
                double previousSum = previousPointSeries.Sum(series => series[index].Double_1);
                var point = new GenericPoint2D<XyySeriesPoint>(pointSeries[index].Double_0, new XyySeriesPoint(previousSum, pointSeries[index].Double_1 + previousSum));
                return point;
            }
        }

        public override int Count
        {
            get
            {
                return pointSeries.Count;
            }
        }

        /// <summary>
        /// The range always starts at 0 and ends at the highest non-NaN top. With no points, or
        /// only NaN tops, the upper end stays double.MinValue.
        /// </summary>
        public override DoubleRange GetYRange()
        {
            int count = Count;
            double maxValue = double.MinValue;
            for (int i = 0; i < count; i++)
            {
                var point = (GenericPoint2D<XyySeriesPoint>)this[i];
                var metric = point.YValues.Y1;
                if (!double.IsNaN(metric))
                    maxValue = maxValue > metric ? maxValue : metric;
            }

            return new DoubleRange(0.0, maxValue);
        }
    }
}
