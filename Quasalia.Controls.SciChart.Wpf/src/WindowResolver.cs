/*
 * Extension methods on Assembly: one cuts the simple name out of the full display name, and the
 * other returns false without looking at the assembly.
 */
using System.Reflection;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Adds method extensions to <see cref="Assembly"/> to retrieve assembly name and its signing state.
    /// </summary>
    internal static class WindowScope
    {
        #region Methods

        /// <summary>
        /// Retrieves the assembly name from its full name.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <returns>The assembly name.</returns>
        internal static string GetAssemblyName(this Assembly assembly)
        {
            // The name is everything before the first comma, e.g. "Charts, Culture=neutral" gives
            // "Charts"; a full name with no comma makes IndexOf return -1, and Substring then
            // throws ArgumentOutOfRangeException.
            int commaIndex = assembly.FullName.IndexOf(",");

            return assembly.FullName.Substring(0, commaIndex);
        }

        /// <summary>
        /// Reports whether the assembly is digitally signed; always reports it as not signed.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <returns>Always false.</returns>
        internal static bool bne(this Assembly assembly)
        {
            // The argument is never read, so even a null assembly gives false.
            return false;
        }
        #endregion
    }
}
