/*
 * String helpers that cut out the text between two tokens and test for blank text.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class StringExtensions
    {
        internal static string SubstringBetween(this string text, string startToken, string endToken)
        {
            // An empty start token means index 0; with the tokens "[" and "]", the text "a[bc]d"
            // yields "bc".
            int startIndex = string.IsNullOrEmpty(startToken) ? 0 : text.IndexOf(startToken) + startToken.Length;
            int count = string.IsNullOrEmpty(endToken) ? text.Length - startIndex : text.IndexOf(endToken) - startIndex;

            return text.Substring(startIndex, count);
        }

        internal static bool IsNullOrBlank(this string text)
        {
            // Only space characters count as blank, so a string of tabs or newlines returns false.
            return string.IsNullOrEmpty(text) || String.Equals(text, new string(' ', text.Length));
        }
    }
}
