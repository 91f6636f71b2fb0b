// Plain stand-in for the chart engine (a renderer is not rebuilt): axes hold their visible range and draw nothing.
using System;
using System.Windows;

namespace Quasalia.Controls.SciChart.Visuals.Axes
{
    public enum AutoRange
    {
        Once,
        Always
    }

    public interface IAxis
    {
        string Id { get; set; }

        AutoRange AutoRange { get; set; }

        bool IsHorizontalAxis { get; }

        bool IsPointWithinBounds(Point point);

        void Scroll(double pixelsToScroll, ClipMode clipMode);

        void ZoomBy(double minFraction, double maxFraction);
    }

    /// <summary>
    /// Keeps the visible range as two doubles (a TimeSpan as its ticks).
    /// </summary>
    public abstract class AxisBase : FrameworkElement, IAxis
    {
        internal double Min;
        internal double Max = 10;

        public string Id { get; set; }

        public AutoRange AutoRange { get; set; }

        public bool IsHorizontalAxis { get; internal set; }

        internal SciChartSurface Surface { get; set; }

        protected virtual double MinimalSpan => 0;

        /// <summary>
        /// Nothing is drawn, so an axis covers no pixels.
        /// </summary>
        public bool IsPointWithinBounds(Point point)
        {
            return false;
        }

        /// <summary>
        /// Moves the range by a distance in pixels of the surface; a surface not laid out has none.
        /// </summary>
        public void Scroll(double pixelsToScroll, ClipMode clipMode)
        {
            double pixels = Surface == null ? 0 : IsHorizontalAxis ? Surface.ActualWidth : Surface.ActualHeight;
            if (pixels <= 0)
                return;
            double shift = pixelsToScroll * (Max - Min) / pixels;
            SetRange(Min - shift, Max - shift);
        }

        public void ZoomBy(double minFraction, double maxFraction)
        {
            double span = Max - Min;
            SetRange(Min - span * minFraction, Max + span * maxFraction);
        }

        internal void SetRange(double min, double max)
        {
            Min = min;
            Max = Math.Max(max, min + MinimalSpan);
        }

        internal static double ToDouble(object value)
        {
            if (value is TimeSpan time)
                return time.Ticks;
            if (value is DateTime date)
                return date.Ticks;
            return Convert.ToDouble(value);
        }
    }

    public class NumericAxis : AxisBase
    {
    }

    public class TimeSpanAxis : AxisBase
    {
        public TimeSpanRange VisibleRange
        {
            get => new TimeSpanRange(TimeSpan.FromTicks((long)Min), TimeSpan.FromTicks((long)Max));
            set => SetRange(value.Min.Ticks, value.Max.Ticks);
        }

        public TimeSpan MinimalZoomConstrain { get; set; }

        protected override double MinimalSpan => MinimalZoomConstrain.Ticks;
    }
}
