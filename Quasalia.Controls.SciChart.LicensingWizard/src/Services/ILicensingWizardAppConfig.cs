namespace Quasalia.Controls.SciChart.LicensingWizard.Services
{
    /// <summary>
    /// Reads the wizard's settings from its App.config.
    /// </summary>
    public interface ILicensingWizardAppConfig
    {
        IActivationClientConfiguration GetActivationClientConfiguration();
    }
}
