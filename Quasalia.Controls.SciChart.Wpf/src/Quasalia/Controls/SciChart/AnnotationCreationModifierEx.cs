/*
 * Adjusts annotation creation so that, on mouse-up, the mouse point is first re-expressed relative
 * to the modifier surface and then passed to the inherited handler.
 */
namespace Quasalia.Controls.SciChart
{
    using System.Windows;
    using Quasalia.Controls.SciChart.Model.DataSeries;
    using Quasalia.Controls.SciChart.Visuals.Annotations;
    using Quasalia.Controls.SciChart.Visuals.RenderableSeries;
    using System.Windows.Controls;

    public class AnnotationCreationModifierEx : AnnotationCreationModifier
    {
        public AnnotationCreationModifierEx()
            : base()
        {
            
        }

        public override void OnModifierMouseUp(ModifierMouseArgs mouseButtonEventArgs)
        {
            Point p = GetPointRelativeTo(mouseButtonEventArgs.MousePoint, ModifierSurface);
            // The args are changed in place before the base call, so the base handler works with
            // the adjusted point.
            mouseButtonEventArgs.MousePoint = p;

            base.OnModifierMouseUp(mouseButtonEventArgs);
        }
    }
}
