/*
 * An IPointSeries that also exposes a SymbolLoader<double> and an integer XBaseIndex.
 */
using Quasalia.Controls.SciChart.Model.DataSeries;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface ConditionSettings : IPointSeries
    {
        SymbolLoader<double> JoinControl { get; }
        int XBaseIndex { get; }
    }
}
