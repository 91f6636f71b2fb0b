/*
 * Assembly-level attribute type whose static BuildDate parses a fixed date text with
 * DateTime.Parse under the current culture on every read. AddinFactory compares that date against
 * the subscription end.
 */
using System;
using Quasalia.Controls.SciChart.Wpf;

namespace Quasalia.Controls.SciChart.Wpf
{
    [AttributeUsage(AttributeTargets.Assembly)]
    internal class ConfigInvoker : System.Attribute
    {
        public ConfigInvoker()
        {
        }

        internal static DateTime BuildDate
        {
            get { return DateTime.Parse(PageScope.CopyBuilder(6804)); }
        }
    }
}
