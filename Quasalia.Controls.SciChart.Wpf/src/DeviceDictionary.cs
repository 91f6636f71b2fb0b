/*
 * For an EditorInvoker target, scales its BuildMenuItem by a random factor in [0, 1) on about a
 * third of calls. This happens only while IsDegradationActive holds. That check runs once per
 * process and caches its result in a static field that all instances share.
 */
using System;
using System.Linq;
using System.Globalization;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class DeviceDictionary : ToolboxQueue, AssemblyConverter
    {
        private static readonly Random random = new Random();
        /// <summary>
        /// Null until the first check. After that the value stays fixed for the life of the
        /// process.
        /// </summary>
        private static bool? degradationActive = default(bool?);
        public DeviceDictionary()
        {
        }

        public void CopyBuilder(object target)
        {
            EditorInvoker invoker = target as EditorInvoker;
            if (invoker != null)
            {
                // For example, a first draw of 0.2 passes the 0.33 test. A second draw of 0.6 then
                // reduces the value to 60% of what it was.
                if (DeviceDictionary.random.NextDouble() < 0.33 && this.IsDegradationActive())
                {
                    invoker.BuildMenuItem *= DeviceDictionary.random.NextDouble();
                }
            }
        }

        private bool IsDegradationActive()
        {
            if (!DeviceDictionary.degradationActive.HasValue)
            {
                // Set to false before the scan, so if the scan throws, later calls return false
                // instead of scanning again.
                DeviceDictionary.degradationActive = false;
                // True when no loaded assembly outside those excluded by WindowScope.bne has a
                // manifest resource whose upper-cased name contains a fixed text. SingleOrDefault
                // throws if one assembly has two such resources.
                var noMarkerResource = AppDomain.CurrentDomain.GetAssemblies().Where(assembly => !WindowScope.bne(assembly)).All(assembly => assembly.GetManifestResourceNames().SingleOrDefault(name => name.ToUpper(CultureInfo.InvariantCulture).Contains(PageScope.CopyBuilder(6600))) == null);
                if (noMarkerResource)
                {
                    // Only full license types turn this on; Trial and the expired or invalid types
                    // never do. The JoinControl value at the first check decides the result for
                    // good.
                    if (this.JoinControl == Quasalia.Licensing.Core.LicenseType.FullPremium || this.JoinControl == Quasalia.Licensing.Core.LicenseType.FullStandard)
                    {
                        DeviceDictionary.degradationActive = true;
                    }
                }
            }

            return DeviceDictionary.degradationActive.Value;
        }
    }
}
