/*
 * A three-value enum, plus an interface that joins ConditionSettings with the point series
 * interfaces and adds a SymbolLoader<double>.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal enum ActionProvider
    {
        firstFont,
        currentValues,
        currentId
    }

    internal interface ActivatorDictionary : ConditionSettings,
        Model.DataSeries.IPoint2DSeries,
        Model.DataSeries.IPointSeries
    {
        SymbolLoader<double> BuildMenuItem { get; }
    }
}
