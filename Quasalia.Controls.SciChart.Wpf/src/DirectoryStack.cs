/*
 * Treats a long as a tick count and wraps it in a DateTime.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class DirectoryStack
    {
        internal static DateTime ToDateTime(this long value)
        {
            return new DateTime(value);
        }
    }
}
