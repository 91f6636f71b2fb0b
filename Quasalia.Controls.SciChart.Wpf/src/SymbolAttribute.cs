/*
 * Serves as an equality key for a symbol's look. It holds either a FrameworkElement, compared by
 * the element's own Equals and hash, or a size plus a brush. A LinearGradientBrush is compared by
 * value: start and end points, then each stop's color and offset in order. Two separately built
 * brushes with the same settings therefore give equal keys and equal hashes. Any other brush falls
 * back to its own Equals, and GetHashCode XORs the same parts.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class SymbolAttribute
    {
        private readonly Brush brush;
        private readonly FrameworkElement element;
        private readonly Size size;

        public SymbolAttribute(Size size, Brush brush)
        {
            this.size = size;
            this.brush = brush;
        }

        public SymbolAttribute(FrameworkElement element)
        {
            this.element = element;
        }

        public override int GetHashCode()
        {
            if (element != null)
            {
                return element.GetHashCode();
            }

            // XOR makes width and height interchangeable here, so 10×20 and 20×10 hash alike.
            // Equals still tells them apart.
            var value = size.Width.GetHashCode() ^ size.Height.GetHashCode();

            if (brush is LinearGradientBrush)
            {
                var gradient = (LinearGradientBrush)brush;
                foreach (var stop in gradient.GradientStops)
                {
                    value ^= stop.Color.GetHashCode();
                    value ^= stop.Offset.GetHashCode();
                }

                value ^= gradient.StartPoint.GetHashCode();
                value ^= gradient.EndPoint.GetHashCode();
            }
            else
            {
                value ^= brush.GetHashCode();
            }

            return value;
        }

        public override bool Equals(object obj)
        {
            var attribute = obj as SymbolAttribute;
            if (attribute == null)
            {
                return false;
            }

            // When this key holds an element, only the elements are compared, and the other key's
            // size and brush are ignored.
            if (element != null)
            {
                return element.Equals(attribute.element);
            }

            if (attribute.size.Width != size.Width)
            {
                return false;
            }
            if (attribute.size.Height != size.Height)
            {
                return false;
            }

            if (brush is LinearGradientBrush)
            {
                // A gradient brush never equals a brush of another type, even one that paints the
                // same colors.
                if (!(attribute.brush is LinearGradientBrush))
                {
                    return false;
                }
                var gradient = (LinearGradientBrush)brush;
                var holdGradient = (LinearGradientBrush)attribute.brush;
                if (gradient.StartPoint != holdGradient.StartPoint)
                {
                    return false;
                }
                if (gradient.EndPoint != holdGradient.EndPoint)
                {
                    return false;
                }

                var gradientCollection = gradient.GradientStops;
                var holdGradientCollection = holdGradient.GradientStops;

                // Stops are compared pairwise by position, so the same stops in a different order
                // count as different.
                if (gradientCollection.Count != holdGradientCollection.Count)
                {
                    return false;
                }
                for (int i = 0; i < gradientCollection.Count; i++)
                {
                    var gradientStop = gradientCollection[i];
                    var holdGradientStop = holdGradientCollection[i];
                    if (gradientStop.Color != holdGradientStop.Color)
                    {
                        return false;
                    }
                    if (gradientStop.Offset != holdGradientStop.Offset)
                    {
                        return false;
                    }
                }
                return true;
            }
            else
            {
                return brush.Equals(attribute.brush);
            }
        }
    }
}
