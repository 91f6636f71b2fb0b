/*
 * Picks a tracker by the element type checked at run time: OptionsSerializer for double,
 * BitmapTable for float, and a plain TemplateTable<TX> for any other comparable type.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class NetworkDesigner
    {
        internal static TreeNodeQueue<TX> CopyBuilder<TX>() where TX : IComparable
        {
            if (typeof(TX) == typeof(double))
            {
                return new OptionsSerializer() as TreeNodeQueue<TX>;
            }
            if (typeof(TX) == typeof(float))
            {
                return new BitmapTable() as TreeNodeQueue<TX>;
            }
            return new TemplateTable<TX>();
        }
    }
}
