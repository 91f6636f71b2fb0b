/*
 * Adds and removes panel children while tolerating null, wrong-typed or duplicate input, and draws
 * lines into a panel. The IMainGrid overloads forward to the Panel versions. A grid that is not a
 * Panel casts to null, so the call does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Quasalia.Controls.SciChart.Visuals;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class ReferenceSerializer
    {
        internal static void SafelyAddChild(this Panel panel, object child, int index = -1)
        {
            var childElement = child as FrameworkElement;
            // A null panel, a child that is not a FrameworkElement, or an attempt to add a panel
            // to itself is ignored.
            if (panel == null || childElement == null || ReferenceEquals(panel, childElement))
            {
                return;
            }

            // A child already in this panel stays where it is, and the index is not applied to it.
            if(!panel.Children.Contains(childElement))
            {
                // A WPF element can have only one logical parent, so the child is first detached
                // from its old Panel. Otherwise Add would throw.
                var parent = childElement.Parent as Panel;
                if (parent != null)
                {
                    if (parent.Children.Contains(childElement))
                    {
                        parent.Children.Remove(childElement);
                    }
                }

                // An index of -1 or past the end appends the child. For example, with 3 children,
                // index 5 adds the child at position 3.
                if (index >= 0 && index < panel.Children.Count)
                {
                    panel.Children.Insert(index, childElement);
                }
                else
                {
                    panel.Children.Add(childElement);
                }
            }
        }

        internal static void SafelyAddChild(this IMainGrid panel, object child, int index = -1)
        {
            (panel as Panel).SafelyAddChild(child, index);
        }

        internal static void SafelyRemoveChild(this Panel panel, object child)
        {
            if (panel == null)
            {
                return;
            }

            var childElement = child as UIElement;
            if (childElement == null)
            {
                return;
            }
            
            if(panel.Children.Contains(childElement))
            {
                panel.Children.Remove(childElement);
            }
        }

        internal static void SafelyRemoveChild(this IMainGrid panel, object child)
        {
            (panel as Panel).SafelyRemoveChild(child);
        }

        internal static void SafelyAddLine(this Panel panel, int x1, int x2, int y1, int y2, Brush strokeColor, double lineWidth)
        {
            var line = new Line { Stroke = strokeColor, StrokeThickness = lineWidth, X1 = x1, X2 = x2, Y1 = y1, Y2 = y2 };
            
            panel.Children.Add(line);
        }
    }
}
