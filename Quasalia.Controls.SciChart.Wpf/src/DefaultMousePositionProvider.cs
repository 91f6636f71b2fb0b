using System.Windows;
using System.Windows.Input;
using Quasalia.Controls.SciChart.Utility.Mouse;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Represents a class that allows to get a mouse position.
    /// </summary>
    internal class DefaultMousePositionProvider : IMousePositionProvider
    {
        /// <summary>
        /// Gets a mouse position.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        /// <returns>Position of the mouse related to the given <see cref="UIElement"/>.</returns>
        public Point GetPosition(IPublishMouseEvents sender, MouseEventArgs e)
        {
            // If sender is not a UIElement, the cast gives null and the position is taken relative
            // to the root of the mouse device.
            return e.GetPosition(sender as UIElement);
        }
    }
}
