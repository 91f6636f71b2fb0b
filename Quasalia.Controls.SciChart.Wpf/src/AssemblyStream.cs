/*
 * Combinable bit flags describing an axis: category, logarithmic, X, Y, horizontal, flipped
 * coordinates.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    [Flags]
    internal enum AssemblyStream
    {
        IsCategoryAxis = 1,
        IsLogarithmicAxis = 2,
        IsXAxis = 4,
        IsYAxis = 8,
        IsHorizontalAxis = 16, // 0x00000010
        FlippedCoordinates = 32, // 0x00000020
    }
}
