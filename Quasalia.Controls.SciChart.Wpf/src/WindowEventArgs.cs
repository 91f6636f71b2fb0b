/*
 * Six single-bit flags from 0x1 to 0x20, combined with bitwise OR; none is zero.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    [Flags]
    internal enum WindowEventArgs
    {
        uriInstance = 0x1,
        windowCache = 0x2,
        lastKeywords = 0x4,
        categoryDisposed = 0x8,
        fontSet = 0x10,
        addressHandle = 0x20
    }
}
