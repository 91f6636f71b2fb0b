/*
 * Enums classifying polygon winding, polygon convexity and vertex convexity; each zero default is
 * the undetermined or erroneous value.
 */
namespace Quasalia.Controls.ValvoLor.Engine2D.Drawables
{
    public enum PolygonDirection
    {
        Unknown,
        Clockwise,
        Count_Clockwise
    }

    public enum PolygonType
    {
        Unknown,
        Convex,
        Concave,
    }

    public enum VertexType
    {
        ErrorPoint,
        
        ConvexPoint,

        ConcavePoint,
    }
}
