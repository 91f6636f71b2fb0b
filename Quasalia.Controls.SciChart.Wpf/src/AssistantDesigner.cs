/*
 * A heatmap series that produces an int[,] from a PaneEventArgs.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface AssistantDesigner : Model.DataSeries.IHeatmap2DArrayDataSeries
    {
        int[,] PublishStub(PaneEventArgs args);
    }
}
