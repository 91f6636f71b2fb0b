/*
 * Static entry point that asks a data series for its stacked component, passing the earlier series
 * of its group. For EditorLoader instances the call returns the series itself and ignores the
 * group.
 */
using System.Collections.Generic;
using Quasalia.Controls.SciChart.Model.DataSeries;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class AddinScope
    {
        /// <summary>
        /// Used internally in top-level stacked series collections to retrieve the component derived from this series 
        /// </summary>
        /// <param name="dataSeries">The stacked data series</param>
        /// <param name="previousDataSeriesInSameGroup">The stacked-series collection calling this method forwards all previous Stacked data series</param>
        internal static IDataSeries ViewReference(IDataSeries dataSeries, IEnumerable<IDataSeries> previousDataSeriesInSameGroup)
        {
            return dataSeries.ToStackedDataSeriesComponent(previousDataSeriesInSameGroup);
        }
    }
}
