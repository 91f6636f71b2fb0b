// Stand-in for the maker's application framework (Quasalia.Framework): string helpers.
namespace Quasalia.Framework.Core.Extensions
{
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
