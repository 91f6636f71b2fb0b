/*
 * Root view model for the main window. It holds the current wizard page, an optional warning popup
 * and a busy message. Its page and popup setters dispose the value they replace.
 */
using Quasalia.Controls.SciChart.LicensingWizard.Pages;
using Quasalia.Framework.Core;
using Quasalia.Framework.Core.Observability;
using Quasalia.Framework.Presentation.Controls;
using Microsoft.Practices.Unity;

namespace Quasalia.Controls.SciChart.LicensingWizard
{
    public class MainViewModel : ViewModelBase
    {
        [InjectionConstructor]
        public MainViewModel()
        {
            // The wizard always opens on the home page, which is given this object as its parent
            // so it can change pages.
            CurrentPage = new HomePageViewModel(this);
        }

        public ViewModelBase CurrentPage
        {
            get { return GetDynamicValue<ViewModelBase>(); }
            set
            {
                // The old page is disposed before the new one is stored, so a replaced page's
                // subscriptions end when navigation happens.
                if (CurrentPage != null)
                    CurrentPage.Dispose();
                    
                SetDynamicValue(value);
            }
        }

        public WarningsDialogViewModel MainWarningPopupViewModel
        {
            get { return GetDynamicValue<WarningsDialogViewModel>(); }
            set
            {
                if (MainWarningPopupViewModel != null)
                    MainWarningPopupViewModel.Dispose();

                SetDynamicValue(value);
            }
        }

        public string MainBusyMessage
        {
            get { return GetDynamicValue<string>(); }
            set { SetDynamicValue(value); }
        }
    }
}
