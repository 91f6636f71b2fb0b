namespace Quasalia.Controls.SciChart.LicensingWizard.Services
{
    /// <summary>
    /// Base address of the activation server.
    /// </summary>
    public interface IActivationClientConfiguration
    {
        string Address { get; }
    }
}
