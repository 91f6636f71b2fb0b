using System;
using System.Collections.Generic;
using Quasalia.Controls.SciChart.Common.Extensions;
using Quasalia.Controls.SciChart.Model.DataSeries;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Point series which holds the X-values and the Int32 Y-values, converted to double, of the given index range
    /// </summary>
    /// <typeparam name="TX">The type of the Data-series X-Value, e.g. double, long, int. Must implement <see cref="IComparable" /></typeparam>
    internal class QueryMenuTemplate<TX> : Point2DSeriesBase
        where TX : IComparable
    {
        /// <summary>
        /// xValues and yValues are read over the same index range, so both lists must cover
        /// range.Min to range.Max.
        /// </summary>
        internal QueryMenuTemplate(IndexRange range, IList<TX> xValues, IList<int> yValues, bool isFifo, bool isCategoryAxis)
        {
            SymbolLoader<double> vector;

            // A category axis positions points by index, so no X-vector is built and null is
            // passed on.
            if (!isCategoryAxis)
            {
                var convertedValuesToDouble = LineSite.CopyBuilder(xValues);
                vector = convertedValuesToDouble.getSubset(range, fifoCorrectionRequired: true);
            }
            else
            {
                vector = null;
            }

            int rangeMin = range.Min;
            // The range is inclusive, so Min 10 and Max 19 give 10 points.
            int count = range.Max - rangeMin + 1;
      
            // Clamps to the Y-values actually present: with 15 Y-values, Min 10 and Max 19, count
            // becomes 5; a Min beyond the list gives 0.
            count = Math.Max(0, Math.Min(yValues.Count - rangeMin, count));

            var yyRange = new double[count];
            var derivative = yValues.getSubset(range, fifoCorrectionRequired: false);
            // Takes the subset when getSubset can supply one, otherwise copies item by item from
            // the list.
            if (derivative != null)
            {
                for (var i = 0; i < count; ++i)
                {
                    yyRange[i] = derivative[i];
                }
            }
            else
            {
                for (var i = 0; i < count; ++i)
                {
                    yyRange[i] = yValues[i + rangeMin];
                }
            }
            // range.Min is passed so point indices stay relative to the original series.
            Initialize(vector, new SymbolLoader<double>(yyRange), range.Min);
        }
    }
}
