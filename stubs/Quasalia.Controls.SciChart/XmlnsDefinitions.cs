// Plain stand-in for the chart engine (a renderer is not rebuilt): maps the XAML namespace the chart views use.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "Quasalia.Controls.SciChart.Visuals")]
[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "Quasalia.Controls.SciChart.Visuals.Axes")]
[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "Quasalia.Controls.SciChart.Visuals.RenderableSeries")]
[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "Quasalia.Controls.SciChart.Visuals.Annotations")]
[assembly: XmlnsDefinition("http://schemas.abtsoftware.co.uk/scichart", "Quasalia.Controls.SciChart.ChartModifiers")]
