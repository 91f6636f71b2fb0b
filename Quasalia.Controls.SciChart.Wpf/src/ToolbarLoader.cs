using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Quasalia.Controls.SciChart.Visuals;
using Quasalia.Controls.SciChart.Visuals.Axes;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class ToolbarLoader
    {
        /// <summary>
        /// Measures with unbounded space, then arranges at the desired size from the origin, so the
        /// element gets its natural size whatever its container is.
        /// </summary>
        internal static void UpdateLayout(this UIElement element)
        {
            element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            element.Arrange(new Rect(new Point(0, 0), element.DesiredSize));
        }

        internal static bool IsVisible(this UIElement element)
        {
            return element.Visibility == Visibility.Visible;
        }

        /// <summary>
        /// Uses the main window of the current application, so this needs a running Application
        /// with a MainWindow set.
        /// </summary>
        internal static bool IsWithinMainWindow(this DependencyObject element)
        {
            var app = Application.Current.MainWindow;
            return element.IsWithinMainWindow(app);
        }

        /// <summary>
        /// Walks up the visual tree until it reaches the given window or runs out of parents. An
        /// element that is not connected to that tree returns false.
        /// </summary>
        internal static bool IsWithinMainWindow(this DependencyObject element, DependencyObject mainWindow)
        {
            {
                var visual = element;
                while (visual != null)
                {
                    if (visual == mainWindow)
                    {
                        return true;
                    }

                    visual = VisualTreeHelper.GetParent(visual);
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the origin when the hit-testable item is not a UIElement, so callers cannot tell
        /// that case apart from a point that really maps to the origin.
        /// </summary>
        internal static Point TranslatePoint(this FrameworkElement element, Point point, IHitTestable uie)
        {
            var hitTestableChildElement = uie as UIElement;
            if (hitTestableChildElement != null)
            {
                return element.TranslatePoint(point, hitTestableChildElement);
            }

            return new Point(0, 0);
        }

        /// <summary>
        /// The point is translated into the element's own space, so it is kept as given. The edges
        /// count as inside, so a width of 100 accepts X from 0 to 100.
        /// </summary>
        internal static bool ContainsPoint(this FrameworkElement element, Point point)
        {
            var relativePoint = element.TranslatePoint(point, element);

            return relativePoint.X <= element.ActualWidth && relativePoint.X >= 0 && relativePoint.Y <= element.ActualHeight && relativePoint.Y >= 0;
        }

        /// <summary>
        /// Returns Rect.Empty when the item is not a UIElement or the transform fails.
        /// </summary>
        internal static Rect ContainsPointRect(this FrameworkElement element, IHitTestable hitTestable)
        {
            var uie = hitTestable as UIElement;
            Rect? result = null;
            if (uie != null)
            {
                result = element.ContainsPointRect(uie);
            }

            return result ?? Rect.Empty;
        }

        /// <summary>
        /// Maps the element's bounds into the item's space. An element of 100x50 placed at (10,20)
        /// in the item gives a Rect from (10,20) to (110,70).
        /// </summary>
        internal static Rect? ContainsPointRect(this FrameworkElement element, UIElement item)
        {
            // TransformToVisual throws ArgumentException when the two visuals share no common
            // ancestor, and that case gives null.
            try
            {
                var transformTo = element.TransformToVisual(item);
                if (transformTo != null)
                {
                    Point relPoint;

                    var d = new Point(element.ActualWidth, element.ActualHeight);

                    if (transformTo.TryTransform(new Point(0, 0), out relPoint))
                    {
                        if (transformTo.TryTransform(d, out d))
                        {
                            var rect = new Rect(relPoint, d);
                            return rect;
                        }
                    }
                }
            }
            catch (ArgumentException)
            { }

            return null;
        }

        /// <summary>
        /// Finds a parent of a given item on the visual tree.
        /// </summary>
        /// <typeparam name="T">The type of the queried item.</typeparam>
        /// <param name="child">A direct or indirect child of the
        /// queried item.</param>
        /// <returns>The first parent item that matches the submitted
        /// type parameter. If not matching item can be found, a null
        /// reference is being returned.</returns>
        public static T Parent<T>(this FrameworkElement child) where T : FrameworkElement
        {
            //get parent item
            var parentObject = child.Parent as FrameworkElement;

            //we’ve reached the end of the tree
            if ((parentObject == null) || (parentObject is T))
            {
                // When the parent is null this cast also gives null, so a missing ancestor comes
                // back as null.
                return (T)parentObject;
            }

            return parentObject.Parent<T>();
        }

        /// <summary>
        /// Renders the UIElement to a WriteableBitmap
        /// </summary>
        public static WriteableBitmap ToWriteableBitmap(this FrameworkElement src)
        {
            // Lays the element out first, because an element that has not been arranged would
            // render with a zero or stale size.
            src.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            src.Arrange(new Rect(new Point(0, 0), src.DesiredSize));

            // The sizes are truncated to whole pixels, so a width of 99.7 gives 99.
            int w = (int)src.DesiredSize.Width, h = (int)src.DesiredSize.Height;

            // At 96 DPI one device-independent unit maps to one pixel.
            var targetBitmap = new RenderTargetBitmap(w, h, 96, 96, PixelFormats.Pbgra32);
            targetBitmap.Render(src);

            return new WriteableBitmap(targetBitmap);
        }

        /// <summary>
        /// Renders the UIElement to a WriteableBitmap
        /// </summary>
        public static WriteableBitmap ToWriteableBitmap(this FrameworkElement src, int width, int height)
        {
            // No layout pass happens here, so the element should already be arranged at a size
            // that fits the bitmap.
            var targetBitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            targetBitmap.Render(src);

            return new WriteableBitmap(targetBitmap);
        }

        /// <summary>
        /// Binds a newly registered attached dependency property of the element to a property of the element itself
        /// </summary>
        /// <param name="element">element where dependency property will be created and whose property is the binding source</param>
        /// <param name="dataContextPropertyName">Property path on the element to which dependency property will be bound</param>
        /// <param name="changedCallback"><see cref="PropertyChangedCallback">callback method</see> which will be invoked when this  bound property will change)</param>
        public static void SafeBind(this FrameworkElement element, string dataContextPropertyName, PropertyChangedCallback changedCallback)
        {
            var binding = new Binding(dataContextPropertyName) { Source = element };

            // Each call registers a new attached property named after the path plus a unique suffix
            // and owned by the element's type, so calling twice with the same path and type gives
            // two distinct properties.
            var propDesc = DependencyProperty.RegisterAttached("__DataContextProperty" + dataContextPropertyName + Guid.NewGuid().ToString("N"), typeof(object),
                                                               element.GetType(), new PropertyMetadata(changedCallback));

            element.SetBinding(propDesc, binding);
        }

        /// <summary>
        /// Sets the value at once on the UI thread. From another thread it queues the set without
        /// waiting, so the value is applied later.
        /// </summary>
        internal static void SafeInvoke(this FrameworkElement element, DependencyProperty changedProperty, object newValue)
        {
            Dispatcher dispatcher = element.Dispatcher;
            Action target = new SetValueAction { Element = element, Property = changedProperty, Value = newValue}.Invoke;
            if (dispatcher.CheckAccess())
            {
                target();
            }
            else
            {
                var operation = dispatcher.BeginInvoke(target);
            }
        }

        private sealed class SetValueAction
        {
            public FrameworkElement Element;

            public DependencyProperty Property;

            public object Value;

            public void Invoke()
            {
                this.Element.SetValue(this.Property, this.Value);
            }
        }
    }
}
