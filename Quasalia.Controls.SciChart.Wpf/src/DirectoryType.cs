/*
 * Finds the license provider for a target and applies it. It looks up
 * QuasaliaLicenseProviderAttribute first on the static type T and then on the runtime type. It
 * then asks the context to create the attribute's ProviderType and passes the target to that
 * provider. Null targets and types without the attribute are skipped silently.
 */
using System.Linq;
using Quasalia.Controls.SciChart.Wpf;
using Quasalia.Licensing.Core;
using System.Reflection;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal sealed class DirectoryType : TreeNodeConverter
    {
        public DirectoryType()
        {
        }

        internal void CopyBuilder<T>(T target, ContextEventArgs context)
        {
            if (object.ReferenceEquals(target, null))
            {
                return;
            }

            var attribute = typeof(T).GetCustomAttributes(typeof(QuasaliaLicenseProviderAttribute), true).FirstOrDefault() as QuasaliaLicenseProviderAttribute;

            if (attribute == null)
            {
                attribute = target.GetType().GetCustomAttributes(typeof(QuasaliaLicenseProviderAttribute), true).FirstOrDefault() as QuasaliaLicenseProviderAttribute;
            }

            if (attribute == null)
            {
                return;
            }

            var provider = context.CopyBuilder(attribute.ProviderType);
            // assign license
            provider.CopyBuilder(target);
        }
    }
}
