/*
 * Series helpers: applies a style while saving the values it replaced in the SeriesStyle attached
 * property, detects digital-line drawing, and builds the series info that matches a hit-test
 * result's data type.
 */
using System.Linq;
using System.Windows;
using Quasalia.Controls.SciChart.Model.DataSeries;
using Quasalia.Controls.SciChart.Visuals.RenderableSeries;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class PcitureSerializer
    {
        /// <summary>
        /// Holds a Style of Setters that records each property's value from before SetStyle changed
        /// it. It defaults to null.
        /// </summary>
        internal static DependencyProperty SeriesStyleProperty = DependencyProperty.RegisterAttached("SeriesStyle", typeof(Style), typeof(PcitureSerializer), new PropertyMetadata(null)); 

        internal static Style GetSeriesStyle(DependencyObject o) { return (Style)o.GetValue(SeriesStyleProperty); }
        internal static void SetSeriesStyle(DependencyObject o, Style value) { o.SetValue(SeriesStyleProperty, value); }

        /// <summary>
        /// A null style changes nothing and keeps any earlier snapshot. Only Setter entries are
        /// applied; OfType skips other SetterBase kinds.
        /// </summary>
        internal static void SetStyle(this BaseRenderableSeries series, Style style)
        {
            if (style != null)
            {
                var defaultStyle = new Style { TargetType = typeof(BaseRenderableSeries) };
                foreach (var currentSetter in style.Setters.OfType<Setter>())
                {
                    var property = currentSetter.Property;
                    // The current value is read before SetCurrentValue so that the snapshot holds
                    // the pre-style value. SetCurrentValue changes the effective value without
                    // replacing bindings.
                    var currentValue = series.GetValue(property);
                    defaultStyle.Setters.Add(new Setter(property, currentValue));

                    series.SetCurrentValue(property, currentSetter.Value);
                }

                // Each call replaces the stored snapshot, so a second call records the values left
                // by the first.
                SetSeriesStyle(series, defaultStyle);
            }
        }

        /// <summary>
        /// Only the line, mountain and band series types can return true, and only when their
        /// IsDigitalLine flag is set. Null and any other type return false.
        /// </summary>
        internal static bool IsDigitalLine(this IRenderableSeries renderableSeries)
        {
            if ((renderableSeries is FastLineRenderableSeries && ((FastLineRenderableSeries)renderableSeries).IsDigitalLine) || (renderableSeries is FastMountainRenderableSeries && ((FastMountainRenderableSeries)renderableSeries).IsDigitalLine) || renderableSeries is FastBandRenderableSeries && ((FastBandRenderableSeries)renderableSeries).IsDigitalLine)
            {
                return true;
            }

            return false;
        }

        internal static SeriesInfo GetSeriesInfo(this IRenderableSeries rSeries, HitTestInfo hResult)
        {
            SeriesInfo seriesInfo;
            // Xyy data maps to band info. The default branch covers Xy and every value not listed
            // here.
            switch (hResult.DataSeriesType)
            {
                case DataSeriesType.Ohlc:
                    seriesInfo = new OhlcSeriesInfo(rSeries, hResult);
                    break;
                case DataSeriesType.Xyy:
                    seriesInfo = new BandSeriesInfo(rSeries, hResult);
                    break;
                case DataSeriesType.Xyz:
                    seriesInfo = new XyzSeriesInfo(rSeries, hResult);
                    break;
                case DataSeriesType.StackedXy:
                    seriesInfo = new XyStackedSeriesInfo(rSeries, hResult);
                    break;
                case DataSeriesType.Heatmap:
                    seriesInfo = new HeatmapSeriesInfo(rSeries, hResult);
                    break;
                default:
                    seriesInfo = new XySeriesInfo(rSeries, hResult);
                    break;
            }

            return seriesInfo;
        }

    }
}
