/*
 * Copies every readable and writable property declared on an interface type from one object onto
 * another, using reflection. It refuses to run for any T that is not an interface.
 */
using System.Reflection;

namespace Quasalia.Controls.SciChart.Wpf
{
    using System;
    
    
    internal static class CloneHelper
    {
        
        
        public static void CopyProperties<T>(T source, T target)
        {
            EnsureInterface<T>();
            // For an interface, GetProperties returns only the properties declared on that
            // interface, not those it inherits from other interfaces.
            PropertyInfo[] properties = typeof(T).GetProperties();
            foreach (PropertyInfo property in properties)
            {
                if ((property.CanRead && property.CanWrite))
                {
                    property.SetValue(target, property.GetValue(source, null), null);
                }
            }
        }

        
        private static void EnsureInterface<T>()
        {
            if ((typeof(T).IsInterface == false))
            {
                throw new Exception(string.Format(PageScope.CopyBuilder(3318), typeof(T)));
            }
        }
    }
}
