using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Quasalia.Controls.SciChart.LicensingWizard.Properties
{
    [DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible"), SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    internal class Resources
    {
        private static CultureInfo resourceCulture;
        private static ResourceManager resourceMan;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture; 
            }
            set
            {
                resourceCulture = value; 
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("Quasalia.Controls.SciChart.LicensingWizard.Properties.Resources", typeof(Quasalia.Controls.SciChart.LicensingWizard.Properties.Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan; 
            }
        }
    }
}
