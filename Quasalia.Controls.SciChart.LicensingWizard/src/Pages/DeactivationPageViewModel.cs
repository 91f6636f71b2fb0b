/*
 * Reuses the activation page view model unchanged, except that Deactivate reports true and the
 * title reads as a deactivation.
 */
namespace Quasalia.Controls.SciChart.LicensingWizard.Pages
{
    public class DeactivationPageViewModel : ActivationPageViewModel
    {
        public DeactivationPageViewModel(MainViewModel parent) : base(parent)
        {
        }

        public override bool   Deactivate   { get { return true; } }
        public override string Title        { get { return "Deactivate SciChart"; } }
    }
}
