/*
 * Configuration section giving the activation server's base address, read from the "address"
 * attribute of the section in the application's configuration file.
 */
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using Quasalia.Framework.Core.Bootstrap;

namespace Quasalia.Controls.SciChart.LicensingWizard.Services
{
    [ExportType(typeof(IActivationClientConfiguration), CreateAs.Singleton)]
    public class ActivationClientConfiguration : ConfigurationSection, IActivationClientConfiguration
    {
        [ConfigurationProperty("address")]
        public string Address
        {
            get { return (string)this["address"]; }
        }
    }
}
