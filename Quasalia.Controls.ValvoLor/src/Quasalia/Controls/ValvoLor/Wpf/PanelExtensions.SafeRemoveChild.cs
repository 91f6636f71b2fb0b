/*
 * Extension that removes a child from a WPF panel only when the panel is non-null, the child is a
 * UIElement and the panel contains it; in every other case it does nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal static partial class PanelExtensions
    {
        internal static void SafeRemoveChild(this Panel panel, object child)
        {
            if (panel == null)
            {
                return;
            }

            if (!(child is UIElement))
            {
                return;
            }

            if (panel.Children.Contains((UIElement)child))
            {
                panel.Children.Remove((UIElement)child);
            }
        }
    }
}
