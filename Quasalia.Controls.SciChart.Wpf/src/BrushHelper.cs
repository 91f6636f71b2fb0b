using System;
using System.Windows.Media;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class BrushHelper
    {
        /// <summary>
        /// Determines whether the brush is transparent, checks color and opacity
        /// </summary>
        /// <param name="brush">The brush.</param>
        internal static Boolean IsTransparent(this Brush brush)
        {
            // Zero opacity makes any brush transparent regardless of its type or colors.
            if (brush.Opacity == 0d) return true;
            
            var solidBrush = brush as SolidColorBrush;
            // Only solid brushes are checked for a zero alpha; gradient and other brushes with
            // visible opacity always count as not transparent.
            if (solidBrush != null) return solidBrush.Color.A == 0;

            return false;
        }

        /// <summary>
        /// Gets the color of a solid brush, or the first gradient stop color of a linear gradient brush. Otherwise returns a transparent color
        /// </summary>
        /// <param name="brush">The brush.</param>
        internal static Color GetPrimaryColor(this Brush brush)
        {
            var solidBrush = brush as SolidColorBrush;
            if (solidBrush != null) return solidBrush.Color;
            var linearBrush = brush as LinearGradientBrush;
            // Index 0 throws if the gradient brush has no stops.
            if (linearBrush != null) return linearBrush.GradientStops[0].Color;
            return Color.FromArgb(0, 0, 0, 0);
        }
    }
}
