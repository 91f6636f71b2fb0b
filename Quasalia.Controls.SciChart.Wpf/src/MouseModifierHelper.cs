/*
 * Maps the modifier keys held at the moment of the call to a single MouseModifier value.
 */
using System.Windows.Input;
using Quasalia.Controls.SciChart.ChartModifiers;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class MouseModifierHelper
    {
        /// <summary>
        /// Get the current mouse modifier
        /// </summary>
        internal static MouseModifier GetCurrentMouseModifier()
        {
            var result = MouseModifier.None;
            // The match is on the exact flag value, so Ctrl+Shift or any other mix of keys falls
            // through every case and leaves None.
            switch (Keyboard.Modifiers)
            {
                case ModifierKeys.Alt:
                    result = MouseModifier.Alt;
                    break;
                case ModifierKeys.Control:
                    result = MouseModifier.Ctrl;
                    break;
                case ModifierKeys.Shift:
                    result = MouseModifier.Shift;
                    break;
            }
            return result;
        }
    }
}
