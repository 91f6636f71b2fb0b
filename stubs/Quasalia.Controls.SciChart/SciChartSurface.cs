// Plain stand-in for the chart engine (a renderer is not rebuilt): the surface holds series, axes and
// modifiers and draws nothing; ZoomExtents fits the axes' visible ranges to the data.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using Quasalia.Controls.SciChart.ChartModifiers;
using Quasalia.Controls.SciChart.Visuals.Axes;
using Quasalia.Controls.SciChart.Visuals.RenderableSeries;

namespace Quasalia.Controls.SciChart.Visuals
{
    public class SciChartSurface : Control
    {
        private static string runtimeLicenseKey;
        private ChartModifierBase chartModifier;

        /// <summary>
        /// Keeps the key; the stand-in accepts none, so nothing is unlocked by it.
        /// </summary>
        public static void SetRuntimeLicenseKey(string key)
        {
            runtimeLicenseKey = key;
        }

        public ObservableCollection<IRenderableSeries> RenderableSeries { get; } = new ObservableCollection<IRenderableSeries>();

        public ObservableCollection<IAxis> XAxes { get; } = new ObservableCollection<IAxis>();

        public ObservableCollection<IAxis> YAxes { get; } = new ObservableCollection<IAxis>();

        public IAxis XAxis
        {
            get => XAxes.FirstOrDefault();
            set => SetAxis(XAxes, value, true);
        }

        public IAxis YAxis
        {
            get => YAxes.FirstOrDefault();
            set => SetAxis(YAxes, value, false);
        }

        public ChartModifierBase ChartModifier
        {
            get => chartModifier;
            set
            {
                chartModifier = value;
                if (value != null)
                    value.ParentSurface = this;
            }
        }

        /// <summary>
        /// The returned object's Dispose does nothing, whereas the library's suspender holds back
        /// redrawing until it is disposed and then draws once.
        /// </summary>
        public IDisposable SuspendUpdates()
        {
            return new UpdateSuspender();
        }

        public void ZoomExtents()
        {
            ZoomExtentsX();
            ZoomExtentsY();
        }

        public void ZoomExtentsX()
        {
            Fit(XAxes, s => s.XValues);
        }

        public void ZoomExtentsY()
        {
            Fit(YAxes, s => s.YValues);
        }

        private void SetAxis(ObservableCollection<IAxis> axes, IAxis axis, bool horizontal)
        {
            axes.Clear();
            if (axis is AxisBase axisBase)
            {
                axisBase.IsHorizontalAxis = horizontal;
                axisBase.Surface = this;
            }
            if (axis != null)
                axes.Add(axis);
        }

        private void Fit(ObservableCollection<IAxis> axes, Func<Model.DataSeries.IDataSeries, IList> values)
        {
            var all = RenderableSeries.Where(r => r.DataSeries != null)
                .SelectMany(r => values(r.DataSeries).Cast<object>())
                .Select(AxisBase.ToDouble).ToList();
            if (all.Count == 0)
                return;
            foreach (var axis in axes.OfType<AxisBase>())
                axis.SetRange(all.Min(), all.Max());
        }

        private class UpdateSuspender : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
