/*
 * Copies the Int64 Y-values of an index range into a double array. Unless the axis is a category
 * axis, it also takes the X-values converted to double. It then passes both, with the range start,
 * to Initialize.
 */
using System;
using System.Collections.Generic;
using Quasalia.Controls.SciChart.Common.Extensions;
using Quasalia.Controls.SciChart.Model.DataSeries;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Point series which holds the X-values and the Int64 Y-values, converted to double, of the given index range
    /// </summary>
    /// <typeparam name="TX">The type of the XValue</typeparam>
    internal class DiskList<TX> : Point2DSeriesBase
        where TX : IComparable
    {
        /// <summary>
        /// Initiliazes the class
        /// </summary>
        internal DiskList(IndexRange range, IList<TX> xValues, IList<long> yValues,
            bool isFifo, bool isCategoryAxis)
        {
            SymbolLoader<double> vector = null;
            // On a category axis the X vector stays null.
            if (!isCategoryAxis)
            {
                var convertedValuesToDouble = LineSite.CopyBuilder(xValues);
                // The X subset is taken with FIFO correction; the Y subset below is taken without
                // it.
                vector = convertedValuesToDouble.getSubset(range, fifoCorrectionRequired: true);
            }

            var rangeMin = range.Min;
            var count = range.Max - rangeMin + 1;

            // Clamps the count to the Y-values that exist: range 10..19 over 15 Y-values copies 5,
            // and a start past the end copies none.
            count = Math.Max(0, Math.Min(yValues.Count - rangeMin, count));

            var yyRange = new double[count];
            var derivative = yValues.getSubset(range, fifoCorrectionRequired: false);
            if (derivative != null)
            {
                for (var i = 0; i < count; ++i)
                {
                    yyRange[i] = derivative[i];
                }
            }
            else
            {
                // With no subset available, Y-values are read directly from rangeMin onward.
                for (var i = 0; i < count; ++i)
                {
                    yyRange[i] = yValues[i + rangeMin];
                }
            }
            Initialize(vector, new SymbolLoader<double>(yyRange), range.Min);

        }
    }
}
