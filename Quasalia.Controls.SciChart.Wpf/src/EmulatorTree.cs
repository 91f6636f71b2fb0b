/*
 * Extends IHeatmap2DArrayDataSeries with one method producing a two-dimensional int array from a
 * PaneEventArgs.
 */
using Quasalia.Controls.SciChart.Model.DataSeries;

namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface EmulatorTree : IHeatmap2DArrayDataSeries
	{
		int[,] EnableStream(PaneEventArgs uriInstance);
	}
}
