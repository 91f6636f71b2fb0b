/*
 * Picks an IList<double> view for a list of comparable values. A list of doubles is returned as
 * is, floats go to WindowFactory and DateTimes to BitmapScope. Other types go to
 * DirectoryDictionary when MethodList.JoinControl<T>() gives a non-null dictionary, and to
 * ActivatorFactory otherwise.
 */
using System.Collections.Generic;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class LineSite
    {
        internal static IList<double> CopyBuilder<T>(IList<T> coordinates) where T : System.IComparable 
        {
            var asDouble = coordinates as IList<double>;
            if (asDouble != null)
            {
                return asDouble;
            }

            var asFloat = coordinates as IList<float>;
            if (asFloat != null)
            {
                return new WindowFactory(asFloat);
            }

            var asDate = coordinates as IList<System.DateTime>;
            if (asDate != null)
            {
                return new BitmapScope(asDate);
            }

            var dictionary = MethodList.JoinControl<T>();
            if (dictionary != null)
            {
                return new DirectoryDictionary<T>(coordinates, dictionary);
            }
            
            return new ActivatorFactory<T>(coordinates);
        }
    }
}
