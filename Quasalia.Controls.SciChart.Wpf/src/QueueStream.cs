/*
 * A value type with no fields, holding only a private nested enumeration of four consecutive
 * values, 0 through 3.
 */
using System.Runtime;
using System.Security;
using Microsoft.Win32.SafeHandles;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal struct QueueStream
    {
        private enum ResourceInfo
        {
            firstFont = 0,
            currentValues = 1,
            currentId = 2,
            containerInstance = 3
        }
    }
}
