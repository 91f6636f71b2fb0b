using Quasalia.Controls.SciChart.Visuals.Annotations;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Provides extension methods for annotations and <see cref="LabelPlacement"/> enum
    /// </summary>
    internal static class LabelPlacementHelper
    {
        /// <summary>
        /// Extension method to return whether the label placement is above e.g. <see cref="LabelPlacement.Top"/>, <see cref="LabelPlacement.TopLeft"/> or <see cref="LabelPlacement.TopRight"/>
        /// </summary>
        internal static bool IsTop(this LabelPlacement placement)
        {
            // Top and its two corner variants count as top; Axis and the plain sides do not.
            return placement == LabelPlacement.Top || placement == LabelPlacement.TopLeft || placement == LabelPlacement.TopRight;
        }

        /// <summary>
        /// Extension method to return whether the label placement is below e.g. <see cref="LabelPlacement.Bottom"/>, <see cref="LabelPlacement.BottomLeft"/> or <see cref="LabelPlacement.BottomRight"/>
        /// </summary>
        internal static bool IsBottom(this LabelPlacement placement)
        {
            // The switch together with the final check matches Bottom, BottomLeft and BottomRight,
            // the same set as IsTop's mirror.
            switch (placement)
            {
                case LabelPlacement.Bottom:
                case LabelPlacement.BottomLeft:
                    return true;
                
            }
            return placement == LabelPlacement.BottomRight;
        }
        
        /// <summary>
        /// Extension method to return whether the label placement counts as the right e.g. <see cref="LabelPlacement.Right"/>, <see cref="LabelPlacement.TopRight"/> or <see cref="LabelPlacement.BottomRight"/>
        /// </summary>
        internal static bool IsRight(this LabelPlacement placement)
        {
            // The corners count on both sides: TopRight is both IsTop and IsRight.
            return placement == LabelPlacement.Right || placement == LabelPlacement.TopRight || placement == LabelPlacement.BottomRight;
        }

        /// <summary>
        /// Extension method to return whether the label placement counts as the left e.g. <see cref="LabelPlacement.Left"/>, <see cref="LabelPlacement.TopLeft"/> or <see cref="LabelPlacement.BottomLeft"/>
        /// </summary>
        internal static bool IsLeft(this LabelPlacement placement)
        {
            // Left, TopLeft and BottomLeft are matched; as with IsRight, the corner placements
            // also pass their vertical test.
            switch (placement)
            {
                case LabelPlacement.Left:
                case LabelPlacement.TopLeft:
                    return true;
                
            }
            return placement == LabelPlacement.BottomLeft;
        }

        /// <summary>
        /// Extension method to return whether the label placement counts as the axis e.g. <see cref="LabelPlacement.Axis"/>
        /// </summary>
        internal static bool IsAxis(this LabelPlacement placement)
        {
            return placement == LabelPlacement.Axis;
        }
    }
}
