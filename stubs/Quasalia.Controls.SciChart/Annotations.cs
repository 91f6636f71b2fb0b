// Plain stand-in for the chart engine (a renderer is not rebuilt): an annotation whose content is given in XAML.
using System.Windows.Controls;

namespace Quasalia.Controls.SciChart.Visuals.Annotations
{
    public class CustomAnnotation : ContentControl
    {
    }
}
