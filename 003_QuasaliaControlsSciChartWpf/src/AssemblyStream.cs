using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Distinct single bits from 1 to 32, so members can be combined with bitwise OR.
    /// </summary>
    [Flags]
    internal enum AssemblyStream
    {
        firstFont = 1,
        currentValues = 2,
        currentId = 4,
        containerInstance = 8,
        lineList = 16, // 0x00000010
        parentQuery = 32, // 0x00000020
    }
}
