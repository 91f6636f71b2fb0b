// Plain stand-in for the chart engine (a renderer is not rebuilt): line series keep their data and style and draw nothing.
using System.Windows;
using System.Windows.Media;
using Quasalia.Controls.SciChart.Model.DataSeries;
using Quasalia.Controls.SciChart.Numerics;

namespace Quasalia.Controls.SciChart.Numerics
{
    public enum ResamplingMode
    {
        None,
        MinMax
    }
}

namespace Quasalia.Controls.SciChart.Visuals.RenderableSeries
{
    public interface IRenderableSeries
    {
        IDataSeries DataSeries { get; set; }
    }

    public class FastLineRenderableSeries : FrameworkElement, IRenderableSeries
    {
        public static readonly DependencyProperty SeriesColorProperty =
            DependencyProperty.Register("SeriesColor", typeof(Color), typeof(FastLineRenderableSeries), new PropertyMetadata(Colors.White));

        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register("StrokeThickness", typeof(int), typeof(FastLineRenderableSeries), new PropertyMetadata(1));

        public static readonly DependencyProperty ResamplingModeProperty =
            DependencyProperty.Register("ResamplingMode", typeof(ResamplingMode), typeof(FastLineRenderableSeries), new PropertyMetadata(ResamplingMode.None));

        /// <summary>
        /// Settable, unlike the element's own read-only IsVisible, so a binding can show or hide the line.
        /// </summary>
        public new static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.Register("IsVisible", typeof(bool), typeof(FastLineRenderableSeries), new PropertyMetadata(true));

        public IDataSeries DataSeries { get; set; }
    }
}
