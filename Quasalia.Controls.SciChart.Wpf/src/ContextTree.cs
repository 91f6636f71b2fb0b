/*
 * Builds render-context pens from a WPF Style that targets Line: the style and a theme are applied
 * to a temporary Line, and its resolved stroke properties are read back. One method also returns
 * that line's X2 and Y2.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Quasalia.Controls.SciChart.Rendering.Common;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class ContextTree
    {
        internal static IPen2D CopyBuilder(this IRenderContext2D renderContext, Style lineStyle, string theme)
        {
            // Passes BuilderInfo a flag for whether the style targets Line, together with a
            // PageScope value, before the style is applied.
            BuilderInfo
                    .CopyBuilder(
                        lineStyle.TargetType == typeof(Line),
                        PageScope.CopyBuilder(15289));

            // The temporary Line is not added to any visual tree here. It exists only so WPF
            // resolves the style's setters and the theme into concrete property values.
            var style = new Line { Style = lineStyle };
            ThemeManager.SetTheme(style, theme);
            var dashes = style.StrokeDashArray.ToArray();
            Color color = default(Color);
            // Only a solid brush yields a colour. Any other brush leaves the default Color.
            if (style.Stroke is SolidColorBrush)
            {
                color = ((SolidColorBrush)style.Stroke).Color;
            }

            float curve = (float)style.StrokeThickness;
            return renderContext.CreatePen(color, false, curve, style.Opacity, dashes, style.StrokeEndLineCap);
        }

        internal static IPen2D JoinControl(this IRenderContext2D renderContext, Style lineStyle, string theme, out double x2, out double y2)
        {
            BuilderInfo
                    .CopyBuilder(
                        lineStyle.TargetType == typeof(Line),
                        PageScope.CopyBuilder(15289));

            var style = new Line { Style = lineStyle };
            ThemeManager.SetTheme(style, theme);
            Color color = default(Color);
            if (style.Stroke is SolidColorBrush)
            {
                color = ((SolidColorBrush)style.Stroke).Color;
            }

            float curve = (float)style.StrokeThickness;
            // X2 and Y2 come from the same styled Line, so values set by the style are handed back
            // beside the pen.
            x2 = style.X2;
            y2 = style.Y2;
            // Opacity is always 1, with no dashes and a round line cap
            return renderContext.CreatePen(color, false, curve, 1d, null, PenLineCap.Round);
        }
    }
}
