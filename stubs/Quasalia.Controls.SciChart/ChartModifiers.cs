// Plain stand-in for the chart engine (a renderer is not rebuilt): modifier base, group, legend and the
// mouse arguments the custom modifiers override. The stand-in surface routes no mouse input.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using Quasalia.Controls.SciChart.Visuals;
using Quasalia.Controls.SciChart.Visuals.Axes;

namespace Quasalia.Controls.SciChart.ChartModifiers
{
    /// <summary>
    /// Only None and Left exist here, whereas the chart library's MouseButtons also has Middle and
    /// Right.
    /// </summary>
    public enum MouseButtons
    {
        None,
        Left
    }

    public class ModifierMouseArgs
    {
        public Point MousePoint { get; set; }

        public MouseButtons MouseButtons { get; set; }

        public int Delta { get; set; }

        public bool Handled { get; set; }
    }

    public abstract class ChartModifierBase : FrameworkElement
    {
        private SciChartSurface parentSurface;

        public SciChartSurface ParentSurface
        {
            get => parentSurface;
            set
            {
                parentSurface = value;
                OnAttached();
            }
        }

        public IAxis XAxis => ParentSurface?.XAxis;

        public IEnumerable<IAxis> XAxes => ParentSurface?.XAxes ?? Enumerable.Empty<IAxis>();

        public IEnumerable<IAxis> YAxes => ParentSurface?.YAxes ?? Enumerable.Empty<IAxis>();

        internal virtual void OnAttached()
        {
        }

        public virtual void OnModifierMouseDown(ModifierMouseArgs e)
        {
        }

        public virtual void OnModifierMouseMove(ModifierMouseArgs e)
        {
        }

        public virtual void OnModifierMouseUp(ModifierMouseArgs e)
        {
        }

        public virtual void OnModifierMouseWheel(ModifierMouseArgs e)
        {
        }
    }

    [ContentProperty("ChildModifiers")]
    public class ModifierGroup : ChartModifierBase
    {
        public ModifierGroup()
        {
            ChildModifiers.CollectionChanged += (s, e) => OnAttached();
        }

        public ObservableCollection<ChartModifierBase> ChildModifiers { get; } = new ObservableCollection<ChartModifierBase>();

        internal override void OnAttached()
        {
            foreach (var child in ChildModifiers)
                child.ParentSurface = ParentSurface;
        }
    }

    /// <summary>
    /// The body is empty, so it gathers no legend data, whereas the library's legend modifier
    /// collects each series' name and colour for display.
    /// </summary>
    public class LegendModifier : ChartModifierBase
    {
    }

    public class SeriesValueModifier : ChartModifierBase
    {
        public static readonly DependencyProperty IsSeriesValueModifierEnabledProperty =
            DependencyProperty.RegisterAttached("IsSeriesValueModifierEnabled", typeof(bool), typeof(SeriesValueModifier), new PropertyMetadata(true));

        public static void SetIsSeriesValueModifierEnabled(DependencyObject element, bool value)
        {
            element.SetValue(IsSeriesValueModifierEnabledProperty, value);
        }
    }
}
