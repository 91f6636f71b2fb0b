/*
 * Defines an attached boolean property that freezes a Freezable once the property is set to true,
 * so markup can mark brushes, geometries and similar objects as frozen.
 */
using System.Windows;
using System.Windows.Markup;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class ToolboxEditor
    {
        // Methods
        public ToolboxEditor()
        {
        }

        /// <summary>
        /// Only Freezable objects that report CanFreeze are frozen, and other objects are ignored.
        /// Setting the value back to false leaves an already frozen object frozen, because freezing
        /// cannot be undone.
        /// </summary>
        private static void OnFreezeChanged(DependencyObject element, DependencyPropertyChangedEventArgs args)
        {
            Freezable freezable = element as Freezable;
            if (freezable != null)
            {
                if (true.Equals(args.NewValue) && freezable.CanFreeze)
                {
                    freezable.Freeze();
                }
            }
        }

        public static void SetFreeze(DependencyObject element, bool value)
        {
            element.SetValue(FreezeProperty, value);
        }

        public static bool GetFreeze(DependencyObject element)
        {
            // The unboxing cast does not fail on an element where the property was never set,
            // because the registered default is false.
            return (bool)element.GetValue(FreezeProperty);
        }


        // Static Fields
        public static readonly DependencyProperty FreezeProperty = DependencyProperty.RegisterAttached("Freeze", typeof(bool), typeof(ToolboxEditor), new PropertyMetadata(false, new PropertyChangedCallback(ToolboxEditor.OnFreezeChanged)));
    }
}
