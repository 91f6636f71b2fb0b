// Stand-in for the maker's application framework (Quasalia.Framework): argument checks.
using System;

namespace Quasalia.Framework.Core
{
    public static class Validate
    {
        public static void NotNull(object value, string name)
        {
            if (value == null)
                throw new ArgumentNullException(name);
        }
    }
}
