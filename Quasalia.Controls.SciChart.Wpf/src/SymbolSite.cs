using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class SymbolSite
    {
        /// <summary>
        /// With an empty left marker the result starts at 0. With an empty right marker the length
        /// runs to the end of the string.
        /// </summary>
        internal static string Substring(this string value, string left, string right)
        {
            int startIndex = string.IsNullOrEmpty(left) ? 0 : (value.IndexOf(left) + left.Length);
            int length = string.IsNullOrEmpty(right) ? (value.Length - startIndex) : (value.IndexOf(right) - startIndex);
            return value.Substring(startIndex, length);
        }

        internal static bool IsNullOrEmptyOrWhiteSpace(this string value)
        {
            // Only spaces count as blank here. Tabs and newlines do not.
            return string.IsNullOrEmpty(value) || string.Equals(value, new String(' ', value.Length));
        }
    }
}
