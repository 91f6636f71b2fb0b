/*
 * Seven single-bit flags above a zero value; sessionToken at 127 is all seven set at once.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    [Flags]
    internal enum ContextContext
    {
        firstFont = 0,
        currentValues = 1,
        currentId = 2,
        containerInstance = 4,
        lineList = 8,
        parentQuery = 16, // 0x00000010
        lastNames = 32, // 0x00000020
        logCount = 64, // 0x00000040
        sessionToken = 127, // 0x0000007F
    }
}
