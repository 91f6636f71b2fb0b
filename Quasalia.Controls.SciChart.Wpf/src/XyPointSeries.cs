/*
 * Builds a 2D point series over an index range. The Y values are passed with range to
 * EnumerableExtensions.CopyBuilder, and so are the X values after conversion to double by
 * LineSite.CopyBuilder, unless existingXValues is true. Both results go with range.Min to the base
 * ResolveImage; when existingXValues is true, null goes in place of the X list.
 */
using System.Collections.Generic;

using Quasalia.Controls.SciChart.Common.Extensions;
using Quasalia.Controls.SciChart.Model.DataSeries;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// INTERNAL TYPE. Builds a 2D point series from a range of X and Y values
    /// </summary>
    internal class XyPointSeries<T> : Point2DSeriesBase where T : System.IComparable
    {
        internal XyPointSeries(IndexRange range, IList<T> xValues, IList<double> yValues, bool isSorted, bool existingXValues)
        {
            SymbolLoader<double> resultingXValues = null;
            if (!existingXValues)
            {
                IList<double> xValuesTyped = LineSite.CopyBuilder<T>(xValues);
                resultingXValues = EnumerableExtensions.CopyBuilder<double>(xValuesTyped, range, true);
            }
            SymbolLoader<double> resultingYValues = EnumerableExtensions.CopyBuilder<double>(yValues, range, true);
            ResolveImage(resultingXValues, resultingYValues, range.Min);
        }
    }
}
