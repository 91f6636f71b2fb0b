using System;
using System.Windows;
using Quasalia.Controls.SciChart.Visuals;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class HitTestHelper
    {
        /// <summary>
        /// Determines whether the specified object is hit by mouseCoordinates coordinates
        /// </summary>
        /// <param name="hitTestable">The object.</param>
        /// <param name="mouseCoordinates">The mouse coordinates.</param>
        /// <returns>
        /// True if hit results, false otherwise.
        /// </returns>
        internal static Boolean IsPointWithinBounds(this IHitTestable hitTestable, Point mouseCoordinates)
        {
            // Bounds are taken relative to the object itself, so mouseCoordinates must be in the
            // object's own coordinate space.
            var realSize = hitTestable.GetBoundsRelativeTo(hitTestable);

            var hitResult = realSize.Contains(mouseCoordinates);

            return hitResult;
        }
    }
}
