using System.Windows;
using System.Windows.Input;
using Quasalia.Controls.SciChart.Utility.Mouse;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Represents a class that allows to get a position of a touch point.
    /// </summary>
    internal class DefaultTouchPositionProvider : ITouchPositionProvider
    {
        /// <summary>
        /// Gets position of a touch point.
        /// </summary>
        /// <param name="source">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        /// <returns>Touch points related to the given <see cref="UIElement"/>.</returns>
        public TouchPointCollection GetPosition(IPublishMouseEvents source, TouchFrameEventArgs e)
        {
            // If source is not a UIElement, the cast gives null and the points are taken relative
            // to the root of the touch device.
            return e.GetTouchPoints(source as UIElement);
        }
    }
}
