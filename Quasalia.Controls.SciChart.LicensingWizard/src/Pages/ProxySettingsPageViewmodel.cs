/*
 * Holds the values the network settings page edits: server address, proxy choice, proxy
 * credentials and the result of a reachability check. Each property is stored by name through
 * GetDynamicValue and SetDynamicValue. The constructor attaches TestNetworkSettingsBehaviour,
 * which fills in the initial values, assigns both commands and keeps IsServerOnline and
 * IsPingingServer up to date.
 */
using Quasalia.Framework.Core.Observability;

namespace Quasalia.Controls.SciChart.LicensingWizard.Pages
{
    public class ProxySettingsPageViewModel : Quasalia.Framework.Core.Observability.ViewModelBase
    {
        /// <summary>
        /// The behaviour uses this to replace the main view model's current page when leaving the
        /// settings page.
        /// </summary>
        private MainViewModel _parent;

        public ProxySettingsPageViewModel(MainViewModel parent)
        {
            _parent = parent;
            // Without this behaviour SaveCommand and CancelCommand stay unset and no values are
            // loaded.
            this.WithBehaviour<TestNetworkSettingsBehaviour>();
        }

        internal MainViewModel Parent
        {
            get { return _parent; }
        }

        public virtual string Title
        {
            get { return "Network Settings"; }
        }

        /// <summary>
        /// The getter and setter must use the same key string. Otherwise they read and write
        /// separate storage.
        /// </summary>
        public string ServerUrl
        {
            get { return this.GetDynamicValue<string>("ServerUrl"); }
            set { this.SetDynamicValue("ServerUrl", value); }
        }

        public bool UseDefaultCredentials
        {
            get { return this.GetDynamicValue<bool>("UseDefaultCredentials"); }
            set { this.SetDynamicValue("UseDefaultCredentials", value); }
        }

        public bool UseDefaultProxy
        {
            get { return this.GetDynamicValue<bool>("UseDefaultProxy"); }
            set { this.SetDynamicValue("UseDefaultProxy", value); }
        }

        public string ProxyServer
        {
            get { return this.GetDynamicValue<string>("ProxyServer"); }
            set { this.SetDynamicValue("ProxyServer", value); }
        }

        public string Username
        {
            get { return this.GetDynamicValue<string>("Username"); }
            set { this.SetDynamicValue("Username", value); }
        }

        /// <summary>
        /// Plain text while on the page. The behaviour encrypts it only when saving.
        /// </summary>
        public string Password
        {
            get { return this.GetDynamicValue<string>("Password"); }
            set { this.SetDynamicValue("Password", value); }
        }

        /// <summary>
        /// Null while a check is pending or has not run yet. True or false once a response or
        /// failure has arrived.
        /// </summary>
        public bool? IsServerOnline
        {
            get { return this.GetDynamicValue<bool?>("IsServerOnline"); }
            set { this.SetDynamicValue("IsServerOnline", value); }
        }

        public bool IsPingingServer
        {
            get { return this.GetDynamicValue<bool>("IsPingingServer"); }
            set { this.SetDynamicValue("IsPingingServer", value); }
        }

        public ActionCommand SaveCommand
        {
            get { return this.GetDynamicValue<ActionCommand>("SaveCommand"); }
            set { this.SetDynamicValue("SaveCommand", value); }
        }

        public ActionCommand CancelCommand
        {
            get { return this.GetDynamicValue<ActionCommand>("CancelCommand"); }
            set { this.SetDynamicValue("CancelCommand", value); }
        }
    }
}
