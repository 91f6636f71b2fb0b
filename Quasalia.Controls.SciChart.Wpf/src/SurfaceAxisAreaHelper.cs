/*
 * Wraps one chart surface so the wrapper can key a set or dictionary. Two wrappers are equal only
 * when they hold the very same surface instance, and the hash follows that surface. The wrapper
 * can also reset the margins of the surface's left and right axis areas to zero.
 */
using System.Windows;
using Quasalia.Controls.SciChart.Visuals;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class SurfaceAxisAreaHelper
    {
        private ISciChartSurface _sciChartSurface;

        public SurfaceAxisAreaHelper(ISciChartSurface sciChartSurface)
        {
            ReferenceQueue.ViewReference(sciChartSurface, "sciChartSurface");
            SciChartSurface = sciChartSurface;
        }

        internal ISciChartSurface SciChartSurface
        {
            get => _sciChartSurface;
            private set => _sciChartSurface = value;
        }

        public override bool Equals(object obj)
        {
            var other = obj as SurfaceAxisAreaHelper;
            if (other == null)
            {
                return false;
            }
            // Identity, not the surface's own Equals, decides the result; null or an object of
            // another type is never equal.
            return ReferenceEquals(other.SciChartSurface, SciChartSurface);
        }

        public override int GetHashCode() => SciChartSurface.GetHashCode();

        internal void ResetAxisAreaMargins()
        {
            // Only the concrete SciChartSurface has axis areas; for any other ISciChartSurface
            // implementation the call does nothing.
            var surface = SciChartSurface as SciChartSurface;
            if (surface == null)
            {
                return;
            }
            if (surface.AxisAreaLeft != null)
            {
                surface.AxisAreaLeft.Margin = default(Thickness);
            }
            if (surface.AxisAreaRight != null)
            {
                surface.AxisAreaRight.Margin = default(Thickness);
            }
        }
    }
}
