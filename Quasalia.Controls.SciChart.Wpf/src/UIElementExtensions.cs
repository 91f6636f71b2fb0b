/*
 * Layout, hit-testing and rendering helpers for WPF elements. MeasureArrange and the parameterless
 * RenderToBitmap lay an element out at its unconstrained desired size from the origin, so
 * DesiredSize can then serve as a bitmap size. Point translation and bounds accept an IHitTestable
 * and act only when it is actually a UIElement; otherwise they return an empty Point or
 * Rect.Empty. Visual-tree checks walk parents upward with VisualTreeHelper. SafeSetValue routes a
 * property write through the element's Dispatcher, so callers on any thread can use it.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Quasalia.Controls.SciChart.Visuals;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class UIElementExtensions
    {
        internal static void MeasureArrange(this UIElement element)
        {
            // Infinite available size lets the element report its natural size instead of a size
            // limited by a parent.
            element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            element.Arrange(new Rect(new Point(0.0, 0.0), element.DesiredSize));
        }

        internal static bool IsVisible(this UIElement element)
        {
            return element.Visibility == Visibility.Visible;
        }

        internal static bool IsInVisualTree(this DependencyObject element)
        {
            // Membership is judged only against the application's main window, so elements hosted
            // in other windows report false; Application.Current must be non-null here.
            Window mainWindow = Application.Current.MainWindow;
            return IsInVisualTree(element, mainWindow);
        }

        internal static bool IsInVisualTree(this DependencyObject element, DependencyObject root)
        {
            // The element itself counts, so an element passed as its own root returns true; the
            // walk ends at the first null parent.
            for (DependencyObject parent = element; parent != null; parent = VisualTreeHelper.GetParent(parent))
            {
                if (parent == root)
                {
                    return true;
                }
            }

            return false;
        }

        internal static Point TranslatePointTo(this FrameworkElement element, Point point, IHitTestable relativeTo)
        {
            var relativeElement = relativeTo as UIElement;
            // A hit-testable that isn't a UIElement yields the point (0,0), which callers can't
            // tell apart from a real translation to the origin.
            if (relativeElement == null)
            {
                return new Point();
            }

            return element.TranslatePoint(point, relativeElement);
        }

        internal static bool IsPointWithinBounds(this FrameworkElement element, Point point)
        {
            var translated = element.TranslatePoint(point, element);
            return translated.X <= element.ActualWidth && translated.X >= 0.0 && translated.Y <= element.ActualHeight && translated.Y >= 0.0;
        }

        internal static Rect GetBoundsRelativeTo(this FrameworkElement element, IHitTestable relativeTo)
        {
            var relativeElement = relativeTo as UIElement;
            // Both failure paths of the UIElement overload return null, and that null is turned
            // into Rect.Empty.
            Rect? position = null;
            if (relativeElement != null)
            {
                position = element.GetBoundsRelativeTo(relativeElement);
            }

            if (position == null)
            {
                return Rect.Empty;
            }
            else
            {
                return position.Value;
            }
        }

        internal static Rect? GetBoundsRelativeTo(this FrameworkElement element, UIElement relativeTo)
        {
            try
            {
                // TransformToVisual throws ArgumentException when the two elements share no common
                // visual ancestor; that case and a corner that can't be transformed both yield
                // null.
                var transform = element.TransformToVisual(relativeTo);
                if (transform != null)
                {
                    Point pos;
                    Point mostRightPos;
                    if (transform.TryTransform(new Point(), out pos))
                    {
                        if (transform.TryTransform(new Point(element.ActualWidth, element.ActualHeight), out mostRightPos))
                        {
                            // The Rect spans the transformed top-left and bottom-right corners,
                            // and the Rect(Point, Point) constructor orders them, so a flipping
                            // transform still gives positive width and height.
                            return new Rect(pos, mostRightPos);
                        }
                    }
                }
            }
            catch (ArgumentException)
            {
                return null;
            }

            return null;
        }

        public static T FindLogicalParent<T>(this FrameworkElement element)
            where T : FrameworkElement
        {
            // Recurses up the logical tree through Parent and returns the first ancestor of type
            // T, or null when the chain ends without one.
            var parent = element.Parent as FrameworkElement;
            if (parent != null && !(parent is T))
            {
                return FindLogicalParent<T>(parent);
            }

            return (T)parent;
        }

        public static WriteableBitmap RenderToBitmap(this FrameworkElement element)
        {
            element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            element.Arrange(new Rect(new Point(0.0, 0.0), element.DesiredSize));

            // Fractional sizes are truncated, so a desired size of 120.7 x 40.2 renders into a 120
            // x 40 bitmap at 96 DPI, one pixel per device-independent unit.
            int width = (int)element.DesiredSize.Width;
            int heigth = (int)element.DesiredSize.Height;

            RenderTargetBitmap bmp = new RenderTargetBitmap(width, heigth, 96.0, 96.0, PixelFormats.Pbgra32);
            bmp.Render(element);

            return new WriteableBitmap(bmp);
        }

        public static WriteableBitmap RenderToBitmap(this FrameworkElement element, int width, int height)
        {
            // No layout pass is done here; the element renders with the layout it already has, cut
            // or padded to the given size.
            RenderTargetBitmap bmp = new RenderTargetBitmap(width, height, 96.0, 96.0, PixelFormats.Pbgra32);
            bmp.Render(element);

            return new WriteableBitmap(bmp);
        }

        public static void ListenToProperty(this FrameworkElement element, string propertyPath, PropertyChangedCallback callback)
        {
            // The binding reads the path from the element itself, and the attached property it
            // targets carries the callback in its metadata, so the callback runs whenever the
            // bound value changes.
            var binding = new System.Windows.Data.Binding(propertyPath) { Source = element };
            var fakeProperty = DependencyProperty.RegisterAttached("ListenAttached" + propertyPath + Guid.NewGuid().ToString("N"), typeof(object), element.GetType(), new PropertyMetadata(callback));
            element.SetBinding(fakeProperty, binding);
        }

        internal static void SafeSetValue(this FrameworkElement element, DependencyProperty property, object value)
        {
            var target = element.Dispatcher;
            var method = new Action(() =>
            {
                element.SetValue(property, value);
            });

            // On the element's own thread the value is set at once; from another thread it is
            // queued with BeginInvoke, so it is not yet applied when this method returns.
            if (target.CheckAccess())
            {
                method();
            }
            else
            {
                target.BeginInvoke(method);
            }
        }
    }
}
