/*
 * Reads the ActivationClientConfiguration section from the application configuration and casts it.
 * The class is exported as the singleton ILicensingWizardAppConfig, and a missing section yields
 * null.
 */
using System.Configuration;
using Quasalia.Framework.Core.Bootstrap;

namespace Quasalia.Controls.SciChart.LicensingWizard.Services
{
    [ExportType(typeof(ILicensingWizardAppConfig), CreateAs.Singleton)]
    class LicensingWizardAppConfig : ILicensingWizardAppConfig
    {
        public IActivationClientConfiguration GetActivationClientConfiguration()
        {
            return (IActivationClientConfiguration)ConfigurationManager.GetSection("ActivationClientConfiguration");
        }
    }
}
