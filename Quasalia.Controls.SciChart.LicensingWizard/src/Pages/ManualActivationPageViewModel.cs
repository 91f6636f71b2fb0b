using Quasalia.Framework.Core.Observability;

namespace Quasalia.Controls.SciChart.LicensingWizard.Pages
{
    /// <summary>
    /// Page model for entering a licence by hand. Its validation and licence commands come from
    /// ManualActivationBehaviour, attached in the constructor.
    /// </summary>
    public class ManualActivationPageViewModel : Quasalia.Framework.Core.Observability.ViewModelBase
    {
        private readonly MainViewModel _parent;

        public string Title
        {
            get { return "Manual License Entry"; }
        }

        public ManualActivationPageViewModel(MainViewModel parent)
        {
            _parent = parent;
            this.WithBehaviour<ManualActivationBehaviour>();
            // Going back builds a new HomePageViewModel each time rather than returning to an
            // earlier instance.
            this.BackCommand = new ActionCommand(() => parent.CurrentPage = new HomePageViewModel(parent));
        }
        /// <summary>
        /// Each property below is kept in the dynamic value store under a key that matches its own
        /// name.
        /// </summary>
        public ActionCommand BackCommand
        {
            get { return this.GetDynamicValue<ActionCommand>("BackCommand"); }
            set { this.SetDynamicValue("BackCommand", value); }
        }

        public ActionCommand ApplyLicenseCommand
        {
            get { return this.GetDynamicValue<ActionCommand>("ApplyLicenseCommand"); }
            set { this.SetDynamicValue("ApplyLicenseCommand", value); }
        }

        /// <summary>
        /// The license key from the web site
        /// </summary>
        public string SerialKey
        {
            get { return this.GetDynamicValue<string>("SerialKey"); }
            set { this.SetDynamicValue("SerialKey", value); }
        }

        /// <summary>
        /// The Username registered on the web site
        /// </summary>
        public string UserName
        {
            get { return this.GetDynamicValue<string>("UserName"); }
            set { this.SetDynamicValue("UserName", value); }
        }

        /// <summary>
        /// The Password registered on the web site
        /// </summary>
        public string Password
        {
            get { return this.GetDynamicValue<string>("Password"); }
            set { this.SetDynamicValue("Password", value); }
        }
        /// <summary>
        /// The License Text from Web Site or eMail
        /// </summary>
        public string LicenseText
        {
            get { return this.GetDynamicValue<string>("LicenseText"); }
            set { this.SetDynamicValue("LicenseText", value); }
        }
        /// <summary>
        /// Request an Activation Code from the license server
        /// </summary>
        public ActionCommand RequestActivateCodeCommand
        {
            get { return this.GetDynamicValue<ActionCommand>("RequestActivateCodeCommand"); }
            set { this.SetDynamicValue("RequestActivateCodeCommand", value); }
        }

        public ActionCommand RequestDeactivateCodeCommand
        {
            get { return this.GetDynamicValue<ActionCommand>("RequestDeactivateCodeCommand"); }
            set { this.SetDynamicValue("RequestDeactivateCodeCommand", value); }
        }

        /// <summary>
        /// True if the license textbox has text
        /// </summary>
        public bool HasLicenseText
        {
            // This flag is stored rather than derived from LicenseText, so whatever sets it has to
            // keep the two in step.
            get { return this.GetDynamicValue<bool>("HasLicenseText"); }
            set { this.SetDynamicValue("HasLicenseText", value); }
        }
        
        /// <summary>
        /// True if both a user name and a serial key are entered
        /// </summary>
        public bool HasUsernameSerial
        {
            // Null and empty both count as missing, but whitespace alone counts as entered.
            get { return !string.IsNullOrEmpty(UserName) && !string.IsNullOrEmpty(SerialKey); }
        }

        public MainViewModel Parent
        {
            get { return _parent; }
        }
    }
}
