/*
 * Pans every axis of a chart together. A left press anywhere records the point and marks the event
 * handled. Each mouse move then scrolls all X and Y axes by the pixel distance since the previous
 * point. A left release ends the pan.
 */
using System.Windows;
using Quasalia.Controls.SciChart;
using Quasalia.Controls.SciChart.ChartModifiers;

namespace Thorlabs.WPF.S5FC.Control
{
    public class PanModifier : ChartModifierBase
    {
        /// <summary>
        /// Non-null only while the left button is held after a press; mouse moves are ignored
        /// otherwise.
        /// </summary>
        private Point? _lastPoint;

        public override void OnModifierMouseDown(ModifierMouseArgs e)
        {
            base.OnModifierMouseDown(e);

            if (e.MouseButtons != MouseButtons.Left)
                return;

            e.Handled = true;

            _lastPoint = e.MousePoint;
        }

        public override void OnModifierMouseMove(ModifierMouseArgs e)
        {
            base.OnModifierMouseMove(e);

            if (_lastPoint == null)
                return;

            var currentPoint = e.MousePoint;
            var diffX = currentPoint.X - _lastPoint.Value.X;
            // The Y difference is reversed because screen Y grows downward; for example, going
            // from Y=50 to Y=70 gives -20.
            var diffY = _lastPoint.Value.Y - currentPoint.Y;

            using (ParentSurface.SuspendUpdates())
            {
                foreach (var axis in XAxes)
                {
                    // Each axis takes the difference matching its own orientation, so X axes drawn
                    // vertically still follow the pointer.
                    axis.Scroll(axis.IsHorizontalAxis ? diffX : diffY, ClipMode.None);
                }
                foreach (var axis in YAxes)
                {
                    axis.Scroll(axis.IsHorizontalAxis ? diffX : diffY, ClipMode.None);
                }
            }
            // Updating the last point keeps each scroll incremental.
            _lastPoint = currentPoint;
        }

        public override void OnModifierMouseUp(ModifierMouseArgs e)
        {
            base.OnModifierMouseUp(e);
            if (e.MouseButtons != MouseButtons.Left) 
                return;

            _lastPoint = null;
        }
    }
}
