/*
 * Add and remove children of a Panel, or of an IMainGrid that is a Panel, silently ignoring null,
 * wrong-typed, self-referencing or duplicate arguments. An IMainGrid that is not a Panel becomes
 * null, and the call then does nothing.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

using Quasalia.Controls.SciChart.Visuals;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class PanelExtensions
    {
        internal static void SafeAddChild(this Panel panel, object child, int index = -1)
        {
            var elToAdd = child as FrameworkElement;
            if (panel != null && elToAdd != null && !object.ReferenceEquals(panel, elToAdd))
            {
                // A child that is already present stays where it is, even if a different index is
                // asked for.
                if (!panel.Children.Contains(elToAdd))
                {
                    // A FrameworkElement can have only one logical parent, so it is first removed
                    // from a previous Panel; parents of other kinds are not handled here.
                    var parent = elToAdd.Parent as Panel;
                    if (parent != null && parent.Children.Contains(elToAdd))
                    {
                        parent.Children.Remove(elToAdd);
                    }

                    // A negative or out-of-range index appends: with 3 children, index 5 or -1
                    // adds at the end, while index 1 inserts the child second.
                    if (index >= 0 && index < panel.Children.Count)
                    {
                        panel.Children.Insert(index, elToAdd);
                    }
                    else
                    {
                        panel.Children.Add(elToAdd);
                    }
                }

                return;
            }
        }

        internal static void SafeAddChild(this IMainGrid mainGrid, object child, int index = -1)
        {
            SafeAddChild(mainGrid as Panel, child, index);
        }

        internal static void SafeRemoveChild(this Panel panel, object element)
        {
            if (panel == null)
            {
                return;
            }

            if (!(element is UIElement child))
            {
                return;
            }

            if (panel.Children.Contains(child))
            {
                panel.Children.Remove(child);
            }
        }

        internal static void SafeRemoveChild(this IMainGrid mainGrid, object element)
        {
            SafeRemoveChild(mainGrid as Panel, element);
        }

        internal static void DrawLine(this Panel panel, int x1, int y1, int x2, int y2, Brush stroke, double strokeThickness)
        {
            // Coordinates are in the panel's own space, and each call appends a new Line, so
            // repeated calls pile up lines.
            Line line = new Line() { Stroke = stroke, StrokeThickness = strokeThickness, X1 = x1, X2 = x2, Y1 = y1, Y2 = y2 };
            panel.Children.Add(line);
        }
    }
}
