/*
 * Holds the home page's state: the welcome title, licence summary, three option flags, navigation
 * commands and licensing-server status. Values are stored through GetDynamicValue/SetDynamicValue
 * under keys equal to their property names. The class itself only records its MainViewModel and
 * requests two behaviours. HomePageOptionBehaviour sets ServerUrl, NextCommand, ProxyCommand and
 * the server flags, and HomePageFetchLicenseDetailsBehaviour sets LicenseInfo.
 */
using Quasalia.Framework.Core.Observability;

namespace Quasalia.Controls.SciChart.LicensingWizard.Pages
{
    public class HomePageViewModel : ViewModelBase
    {
        private readonly MainViewModel _parent;

        public HomePageViewModel(MainViewModel parent)
        {
            _parent = parent;

            this.WithBehaviour<HomePageOptionBehaviour>();
            this.WithBehaviour<HomePageFetchLicenseDetailsBehaviour>();
        }

        /// <summary>
        /// Behaviours navigate through this, replacing Parent.CurrentPage to change page.
        /// </summary>
        public MainViewModel Parent
        {
            get { return _parent; }
        }
        public string Title
        {
            get { return "Welcome to SciChart!"; }
        }
        public LicenseInfoViewModel LicenseInfo
        {
            get { return this.GetDynamicValue<LicenseInfoViewModel>("LicenseInfo"); }
            set { this.SetDynamicValue<LicenseInfoViewModel>("LicenseInfo", value); }
        }
        /// <summary>
        /// OptionActivate, OptionManual and OptionDeactivate decide NextCommand's CanExecute and,
        /// in OnNext, which page opens. Manual takes priority when more than one is true.
        /// </summary>
        public bool OptionActivate
        {
            get { return this.GetDynamicValue<bool>("OptionActivate"); }
            set { this.SetDynamicValue<bool>("OptionActivate", value); }
        }
        public bool OptionManual
        {
            get { return this.GetDynamicValue<bool>("OptionManual"); }
            set { this.SetDynamicValue<bool>("OptionManual", value); }
        }
        public bool OptionDeactivate
        {
            get { return this.GetDynamicValue<bool>("OptionDeactivate"); }
            set { this.SetDynamicValue<bool>("OptionDeactivate", value); }
        }
        public ActionCommand NextCommand
        {
            get { return this.GetDynamicValue<ActionCommand>("NextCommand"); }
            set { this.SetDynamicValue<ActionCommand>("NextCommand", value); }
        }
        public ActionCommand ProxyCommand
        {
            get { return this.GetDynamicValue<ActionCommand>("ProxyCommand"); }
            set { this.SetDynamicValue<ActionCommand>("ProxyCommand", value); }
        }
        /// <summary>
        /// Nullable so it can be neither true nor false before the ping answers. Afterwards it is
        /// true for a non-null result, and false for a null result or a failed call.
        /// </summary>
        public bool? IsServerOnline
        {
            get { return this.GetDynamicValue<bool?>("IsServerOnline"); }
            set { this.SetDynamicValue<bool?>("IsServerOnline", value); }
        }
        public bool IsPingingServer
        {
            get { return this.GetDynamicValue<bool>("IsPingingServer"); }
            set { this.SetDynamicValue<bool>("IsPingingServer", value); }
        }
        public string ServerUrl
        {
            get { return this.GetDynamicValue<string>("ServerUrl"); }
            set { this.SetDynamicValue<string>("ServerUrl", value); }
        }
    }
}
