namespace Quasalia.Controls.ValvoLor.Engine2D.Tess
{
    /// <summary>
    /// Called when the tesselator creates a vertex at an intersection; data and weights are
    /// parallel arrays, and the returned object becomes the new vertex's data.
    /// </summary>
    public delegate object CombineCallback(Vec3 position, object[] data, float[] weights);
    
    /// <summary>
    /// Determines the interpretation of the contours.
    /// </summary>
    public enum ContourOrientation
    {
        /// <summary>
        /// The contours keep their original orientation
        /// </summary>
        Original,

        /// <summary>
        /// The contours are oriented clockwise
        /// </summary>
        Clockwise,

        CounterClockwise
    }

    /// <summary>
    /// Selects the shape of the tesselator output: separate polygons, polygons with connectivity,
    /// or only boundary contours.
    /// </summary>
    public enum ElementType
    {
        Polygons,
        ConnectedPolygons,
        BoundaryContours,
    }

    public enum WindingRule
    {
        /// <summary>
        /// Includes all regions with odd winding numbers.
        /// </summary>
        EvenOdd,
        /// <summary>
        /// Includes all regions with nonzero winding numbers.
        /// </summary>
        NonZero,
        /// <summary>
        /// Includes all regions with positive winding numbers.
        /// </summary>
        Positive,
        /// <summary>
        /// Includes all regions with negative winding numbers.
        /// </summary>
        Negative,
        ///  <summary>
        ///   Includes all regions with winding numbers with an absolute value greater or equal to two.
        ///  </summary>
        AbsGeqTwo,
    }

    /// <summary>
    /// One input vertex of a contour; Data is carried through to the output and passed to
    /// CombineCallback when vertices merge.
    /// </summary>
    public struct ContourVertex
    {
        public Vec3 Position;
        public object Data;
    }
}
