/*
 * Declares a data series that can also be suspended, and exposes its underlying series plus a list
 * of other series from its group.
 */
using System.Collections.Generic;
using Quasalia.Controls.SciChart.Visuals;

namespace Quasalia.Controls.SciChart.Model.DataSeries
{
    public interface IStackedDataSeries : IDataSeries, ISuspendable
    {
        IDataSeries UnderlyingDataSeries { get; }

        IList<IDataSeries> PreviousDataSeriesInSameGroup { get; }
    }
}
