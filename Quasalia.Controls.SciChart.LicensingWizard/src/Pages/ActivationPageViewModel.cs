/*
 * Holds the state behind the online activation and deactivation pages: typed credentials and
 * serial key, lookup status and the page's commands. Each value is stored through
 * GetDynamicValue/SetDynamicValue under a key equal to its property name, so renaming a property
 * means changing its key too. The constructor keeps the owning MainViewModel, requests two
 * behaviours and builds BackCommand. Deactivate and Title are virtual so DeactivationPageViewModel
 * can reuse the whole page with the flag set to true.
 */
using Quasalia.Framework.Core.Observability;

namespace Quasalia.Controls.SciChart.LicensingWizard.Pages
{
    public class ActivationPageViewModel : ViewModelBase
    {
        private readonly MainViewModel _parent;

        public ActivationPageViewModel(MainViewModel parent)
        {
            _parent = parent;

            // Only these two behaviour types are requested here; apart from BackCommand, this
            // class sets none of the commands or status properties below.
            this.WithBehaviour<ActivationUserLookupBehaviour>();
            this.WithBehaviour<ActivateDeactivateBehaviour>();

            // Navigation works by replacing parent.CurrentPage. A new HomePageViewModel is built
            // each time, so the home page's options and fields start over rather than being
            // restored.
            this.BackCommand = new ActionCommand(() => parent.CurrentPage = new HomePageViewModel(parent));
        }

        /// <summary>
        /// False here, while DeactivationPageViewModel overrides it to true, so code that reads
        /// this flag can tell the two pages apart.
        /// </summary>
        public virtual bool Deactivate   { get { return false; } }
        public virtual string Title      { get { return "Activate SciChart"; } }

        public ActionCommand BackCommand
        {
            get { return this.GetDynamicValue<ActionCommand>("BackCommand"); }
            set { this.SetDynamicValue<ActionCommand>("BackCommand", value); }
        }
        public ActionCommand ActivateCommand
        {
            get { return this.GetDynamicValue<ActionCommand>("ActivateCommand"); }
            set { this.SetDynamicValue<ActionCommand>("ActivateCommand", value); }
        }
        public ActionCommand DeactivateCommand
        {
            get { return this.GetDynamicValue<ActionCommand>("DeactivateCommand"); }
            set { this.SetDynamicValue<ActionCommand>("DeactivateCommand", value); }
        }
        /// <summary>
        /// Nullable, so it can hold a third, unset state besides true and false.
        /// </summary>
        public bool? IsValidUser
        {
            get { return this.GetDynamicValue<bool?>("IsValidUser"); }
            set { this.SetDynamicValue<bool?>("IsValidUser", value); }
        }
        public bool HasSerialKey
        {
            get { return this.GetDynamicValue<bool>("HasSerialKey"); }
            set { this.SetDynamicValue<bool>("HasSerialKey", value); }
        }
        public string SerialKey
        {
            get { return this.GetDynamicValue<string>("SerialKey"); }
            set { this.SetDynamicValue<string>("SerialKey", value); }
        }
        public string UserName
        {
            get { return this.GetDynamicValue<string>("UserName"); }
            set { this.SetDynamicValue<string>("UserName", value); }
        }
        public string Password
        {
            get { return this.GetDynamicValue<string>("Password"); }
            set { this.SetDynamicValue<string>("Password", value); }
        }
        public string UserLookupInProgressMessage
        {
            get { return this.GetDynamicValue<string>("UserLookupInProgressMessage"); }
            set { this.SetDynamicValue<string>("UserLookupInProgressMessage", value); }
        }

        public MainViewModel Parent
        {
            get { return _parent; }
        }
    }
}
