/*
 * Chart modifier that drags or wheel-zooms a single axis. A left press inside that axis's bounds
 * records the point, and each later mouse move scrolls the axis by the pixel distance since the
 * previous point. A left release stops the drag. The wheel zooms the axis by ZoomFraction. The
 * target axis is picked once and cached: the X axis when IsXAxis is true, otherwise the Y axis
 * whose Id equals AxisId. Move events do not re-check bounds, so a drag that starts on the axis
 * keeps scrolling while the pointer leaves it.
 */
using System.Linq;
using System.Windows;
using Quasalia.Controls.SciChart;
using Quasalia.Controls.SciChart.ChartModifiers;
using Quasalia.Controls.SciChart.Visuals.Axes;

namespace Thorlabs.WPF.S5FC.Control
{
    public class AxisDragZoomModifier : ChartModifierBase
    {
        public static readonly DependencyProperty ZoomFractionProperty =
            DependencyProperty.Register("ZoomFraction", typeof(double), typeof(AxisDragZoomModifier), new PropertyMetadata(0.1));

        public static readonly DependencyProperty IsXAxisProperty =
            DependencyProperty.Register("IsXAxis", typeof(bool), typeof(AxisDragZoomModifier), new PropertyMetadata(false));
        
        /// <summary>
        /// Cached result of CurrentAxis, filled on first access and never reset.
        /// </summary>
        private IAxis _currentAxis;

        /// <summary>
        /// Non-null only between a left press on the axis and the next left release; it marks that
        /// a drag is in progress.
        /// </summary>
        private Point? _lastPoint;

        public string AxisId { get; set; }

        public double ZoomFraction
        {
            get { return (double)GetValue(ZoomFractionProperty); }
            set { SetValue(ZoomFractionProperty, value); }
        }

        public bool IsXAxis
        {
            get { return (bool)GetValue(IsXAxisProperty); }
            set { SetValue(IsXAxisProperty, value); }
        }

        /// <summary>
        /// Resolved on first use and then cached, so changing IsXAxis or AxisId afterwards has no
        /// effect. AxisId must match a Y axis Id, because the handlers use the result without a
        /// null check.
        /// </summary>
        protected IAxis CurrentAxis
        {
            get
            {
                if (_currentAxis == null)
                {
                    if (IsXAxis) _currentAxis = XAxis;
                    else
                        _currentAxis = ParentSurface.YAxes.Where(x => x.Id == AxisId).FirstOrDefault();
                }
                return _currentAxis;
            }
        }

        public override void OnModifierMouseDown(ModifierMouseArgs e)
        {
            // Presses outside the axis area return before base is called and without marking the
            // event handled, so other modifiers still receive them.
            if (!CurrentAxis.IsPointWithinBounds(e.MousePoint))
                return;
            base.OnModifierMouseDown(e);

            if (e.MouseButtons != MouseButtons.Left)
                return;

            // Marking the event handled keeps later modifiers from also acting on this press.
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
            // Y is subtracted the other way because screen Y grows downward. For example, moving
            // the pointer from Y=100 up to Y=80 gives diffY=20.
            var diffY = _lastPoint.Value.Y - currentPoint.Y;

            using (ParentSurface.SuspendUpdates())
            {
                CurrentAxis.Scroll(CurrentAxis.IsHorizontalAxis ? diffX : diffY, ClipMode.None);
            }
            // Storing the current point makes each scroll step relative to the last move rather
            // than to the original press point.
            _lastPoint = currentPoint;
        }

        public override void OnModifierMouseUp(ModifierMouseArgs e)
        {
            base.OnModifierMouseUp(e);
            // Only a left release ends the drag; releasing another button leaves it running.
            if (e.MouseButtons != MouseButtons.Left)
                return;

            _lastPoint = null;
        }

        public override void OnModifierMouseWheel(ModifierMouseArgs e)
        {
            if (!CurrentAxis.IsPointWithinBounds(e.MousePoint))
                return;

            // Wheel up (positive Delta) gives a negative factor and wheel down a positive one.
            // With the default ZoomFraction of 0.1, these are -0.1 and +0.1. The same factor is
            // passed for both ends of the range.
            double zoomFactor = (e.Delta > 0 ? -1 : 1)*this.ZoomFraction;

            using (ParentSurface.SuspendUpdates())
            {
                CurrentAxis.ZoomBy(zoomFactor, zoomFactor);
            }
                
            e.Handled = true;
        }
    }
}
