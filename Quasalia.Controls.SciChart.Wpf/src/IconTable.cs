/*
 * Wraps an ISciChartSurface so that two wrappers compare equal when they hold the same surface.
 * When the surface is a concrete SciChartSurface, it can also clear the margins of the left and
 * right axis areas.
 */
using Quasalia.Controls.SciChart.Visuals;

using System.Windows;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class IconTable
    {
        #region Fields

        private ISciChartSurface _sciChartSurface;

        #endregion

        public IconTable(ISciChartSurface sciChart)
        {
            BuilderInfo.CopyBuilder(sciChart, PageScope.CopyBuilder(606474));

            this.SciChartSurface = sciChart;
        }

        #region Properties

        internal ISciChartSurface SciChartSurface
        {
            get { return _sciChartSurface; }
            private set { _sciChartSurface = value; }
        }

        #endregion

        #region Equality methods

        public override bool Equals(object obj)
        {
            IconTable output = obj as IconTable;
            if (output == null)
                return false;
            else
            {
                // Both operands are typed as an interface, so == here compares references and does
                // not use any Equals override of the surface.
                return output.SciChartSurface == this.SciChartSurface;
            }
        }

        public override int GetHashCode()
        {
            return this.SciChartSurface.GetHashCode();
        }

        #endregion

        #region CopyBuilder

        internal void CopyBuilder()
        {
            // Only a concrete SciChartSurface exposes the axis areas. Any other implementation, or
            // a null surface, makes the cast give null, and the method returns without changes.
            var instances = this.SciChartSurface as SciChartSurface;
            if (instances == null)
            {
                return;
            }
            if (instances.AxisAreaLeft != null)
            {
                // new Thickness() is zero on all four sides. Each area is null-checked on its own,
                // so one missing area does not stop the other from being reset.
                instances.AxisAreaLeft.Margin = new Thickness();
            }
            if (instances.AxisAreaRight != null)
            {
                instances.AxisAreaRight.Margin = new Thickness();
            }
        }

        #endregion
    }
}
