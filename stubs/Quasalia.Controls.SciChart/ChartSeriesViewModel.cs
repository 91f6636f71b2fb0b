// Plain stand-in for the chart engine (a renderer is not rebuilt): pairs a data series with the line that shows it.
using System.ComponentModel;
using Quasalia.Controls.SciChart.Model.DataSeries;
using Quasalia.Controls.SciChart.Visuals.RenderableSeries;

namespace Quasalia.Controls.SciChart
{
    public interface IChartSeriesViewModel : INotifyPropertyChanged
    {
        IDataSeries DataSeries { get; set; }
    }

    public class ChartSeriesViewModel : IChartSeriesViewModel
    {
        public ChartSeriesViewModel(IDataSeries dataSeries, IRenderableSeries renderSeries)
        {
            DataSeries = dataSeries;
            renderSeries.DataSeries = dataSeries;
        }

        public IDataSeries DataSeries { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
