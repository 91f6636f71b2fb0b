using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Permissions;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <typeparam name="T">The type of elements in the collection.</typeparam>
    internal class OptionsDictionary<T> : PageOptions<T>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public OptionsDictionary()
        {
        }
    }
}
