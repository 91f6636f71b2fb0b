/*
 * Removes a child from a panel's Children only when the panel is non-null, the child is a
 * UIElement and the panel already contains it; in every other case it returns silently.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal static partial class PanelExtensions
    {
        internal static void RemoveChild(this Panel panel, object child)
        {
            if (panel == null)
                return;

            var element = child as System.Windows.UIElement;
            if (element == null)
                return;

            if (panel.Children.Contains(element))
                panel.Children.Remove(element);
        }
    }
}
