/*
 * Wires up the manual activation page. The constructor builds three commands whose CanExecute
 * reads the page's flags, plus a throttled subscription that recomputes HasLicenseText and
 * re-raises CanExecute whenever the serial key, user name or licence text changes. The request
 * handlers obtain a code from the activation client and show a dialog through
 * Parent.MainWarningPopupViewModel; when the dialog is dismissed, they open a mail draft.
 * OnApplyLicense hands pasted text to the client. Each handler reports failures by setting
 * Parent.Exception.
 */
using System;
using System.Diagnostics;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Windows;
using Quasalia.Controls.SciChart.LicensingWizard.Services;
using Quasalia.Framework.Core.Async;
using Quasalia.Framework.Core.Behaviours;
using Quasalia.Framework.Core.Disposables;
using Quasalia.Framework.Core.Extensions;
using Quasalia.Framework.Core.Observability;
using Quasalia.Framework.Presentation.Controls;
using Quasalia.Licensing.Core;


namespace Quasalia.Controls.SciChart.LicensingWizard.Pages
{
    public class ManualActivationBehaviour : Behaviour<ManualActivationPageViewModel>
    {
        private readonly IActivationClientService _activationClient;

        public ManualActivationBehaviour(ManualActivationPageViewModel target, ISchedulerContext schedulerContext, IActivationClientService activationClient) : base(target)
        {
            _activationClient = activationClient;

            // Deactivation also needs an install that is not a trial; IsTrial is read each time
            // CanExecute is queried.
            Target.RequestDeactivateCodeCommand = new ActionCommand(OnRequestDeactivateCode, () => Target.HasUsernameSerial && !activationClient.IsTrial);
            Target.RequestActivateCodeCommand = new ActionCommand(OnRequestActivateCode, () => Target.HasUsernameSerial);
            // Enabled by HasLicenseText, which RefreshCommands sets, so it lags the text box by
            // the throttle delay.
            Target.ApplyLicenseCommand = new ActionCommand(OnApplyLicense, () => Target.HasLicenseText);

            // Once all three streams have emitted, any change starts a 250 ms window that further
            // typing resets. The guards are therefore refreshed once, on the dispatcher, after the
            // user pauses.
            Target
                .WhenPropertyChanged(x => x.SerialKey)
                .CombineLatest(
                    Target.WhenPropertyChanged(x => x.UserName),
                    Target.WhenPropertyChanged(x => x.LicenseText),
                    Tuple.Create
                )
                .Throttle(TimeSpan.FromMilliseconds(250), schedulerContext.Dispatcher)
                .Subscribe(_ => RefreshCommands())
                .DisposeWith(this);
        }

        private void RefreshCommands()
        {
            // This must run before the raises below so that ApplyLicenseCommand's CanExecute sees
            // the new value; null or empty text gives false.
            Target.HasLicenseText = !String.IsNullOrEmpty(Target.LicenseText);
            Target.RequestDeactivateCodeCommand.RaiseCanExecuteChanged();
            Target.RequestActivateCodeCommand.RaiseCanExecuteChanged();
            Target.ApplyLicenseCommand.RaiseCanExecuteChanged();
        }

        private void OnApplyLicense()
        {
            try
            {
                // A null response, or one with Success false, goes to the failure branch, and a
                // null response yields an exception with an empty message. Exceptions thrown by
                // ApplyLicense itself land in the catch below under a different title.
                var response = _activationClient.ApplyLicense(Target.LicenseText);
                if (response != null && response.Success)
                {
                    OnActivationSuccessful(response, "ACTIVATION SUCCESSFUL!", "Congratulations! SciChart has now been activated on this computer!");
                }
                else
                {
                    Target.Parent.Exception = new ExceptionViewModel("Activation failed", new Exception(response != null ? response.ActivationErrorMessage : ""));
                }
            }
            catch (Exception ex)
            {
                Target.Parent.Exception = new ExceptionViewModel("Error Occurred Manually Applying a License", ex);
            }
        }

        private void OnRequestActivateCode()
        {   
            try
            {
                Guid serialKey;

                // The checks run in this order and stop at the first failure: user name, then
                // password, then a serial key that must parse as a GUID. Each throw is caught
                // below and shown through Parent.Exception.
                if (Target.UserName.IsNullOrEmpty())
                {
                    throw new Exception("The UserName Field cannot be empty. Please double-check this is your www.vendor.example username");
                }

                if (Target.Password.IsNullOrEmpty())
                {
                    throw new Exception("The Password Field cannot be empty. Please double-check this is your www.vendor.example Password");
                }

                if (!Guid.TryParse(Target.SerialKey, out serialKey))
                {
                    throw new Exception(String.Format("The SerialKey {0} is not a valid GUID. Please ensure that you have typed in the correct serial key from your License Certificate Email", Target.SerialKey));
                }

                // The request code is placed on the clipboard before the dialog opens, so it is
                // there even if no mail client starts. A null code makes Clipboard.SetText throw,
                // and the catch reports it.
                var licenseText = _activationClient.GetRequestString(Target.SerialKey, Target.UserName, Target.Password);
                Clipboard.SetText(licenseText);

                Target.Parent.MainWarningPopupViewModel = new WarningsDialogViewModel(WarningDialogResult.Ok,
                    "We have generated a License Request for your Username, Password and Serial Key and placed it in your clipboard.",
                    "When you click OK you should get a draft email window containing the request.  Just send that email.",
                    "If not, or if you need to use a different email client, create an email to sales@vendor.example with subject line 'ACTIVATION REQUEST' and paste into the body.")
                {
                    Title = "ACTIVATION REQUEST"
                };

                // On dismissal the popup is cleared first. A mailto link is then built with the
                // code in an escaped body, where each CRLF becomes an encoded line break in the
                // draft.
                Target.Parent.MainWarningPopupViewModel.ResultObservable().Subscribe(_ =>
                {
                    Target.Parent.MainWarningPopupViewModel = null;

                    var href = "mailto:sales@vendor.example?subject=ACTIVATION REQUEST&body=" + Uri.EscapeDataString(
                        String.Format("Dear Support, \r\nPlease can you send me a Manual Activation code? \r\nMy Request code is {0}. \r\nThank you!", licenseText));

                    try
                    {
                        // Process.Start hands the mailto link to the system's handler. If none is
                        // registered it throws, and a message box is shown instead of the wizard's
                        // exception view.
                        Process.Start(href);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("We have not detected an email client on your PC!\r\nPlease email sales@vendor.example with the contents of your clipboard\r\nPlease use the subject line 'Manual Activation'");
                    }
                });
            }
            catch (Exception ex)
            {
                Target.Parent.Exception = new ExceptionViewModel(ex);
            }
        }

        private void OnRequestDeactivateCode()
        {            
            try
            {
                // Unlike the activation request, no field is checked here. DeactivateManually
                // receives the user name and password as they are, and the code it returns is put
                // into LicenseText.
                Target.LicenseText = _activationClient.DeactivateManually(Target.UserName, Target.Password);

                Target.Parent.MainWarningPopupViewModel = new WarningsDialogViewModel(WarningDialogResult.Ok
                    , "SciChart has been succesfully Deactivated on your PC."
                    , "Please paste the DEACTIVATION Code into an email to support@vendor.example so we can update our database"
                ) { Title = "DEACTIVATION REQUEST" };

                Target.Parent.MainWarningPopupViewModel.ResultObservable().Subscribe(_ =>
                {
                    Target.Parent.MainWarningPopupViewModel = null;
                    
                    // LicenseText is read when the dialog is dismissed, so whatever it holds at
                    // that moment is what goes into the mail body.
                    var href = "mailto:support@vendor.example?subject=Manual Deactivation Request&body=" + Uri.EscapeDataString(
                        String.Format("Dear support, \r\nI have Deactivated SciChart on my PC. Please update your database. \r\nMy Request code is {0}. \r\nThank you!", Target.LicenseText));

                    try
                    {
                        Process.Start(href);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("We have not detected an email client on your PC!\r\nPlease email sales@vendor.example with the contents of your clipboard\r\nPlease use the subject line 'Manual Deactivation'");
                    }
                });
            }
            catch (Exception ex)
            {
                Target.Parent.Exception = new ExceptionViewModel(ex);
            }
        }

        /// <summary>
        /// Opens a thank-you page in the browser, ignoring any failure to do so, then clears the
        /// busy message and shows the given title and message. Dismissing that dialog clears it and
        /// runs BackCommand; this subscription is disposed with the behaviour.
        /// </summary>
        private void OnActivationSuccessful(ActivationResponse response, string dialogTitle, string dialogMessage)
        {
            try
            {
                Process.Start("http://www.vendor.example/thank-you-for-activating");
            }
            catch
            { }

            Target.Parent.MainBusyMessage = null;
            Target.Parent.MainWarningPopupViewModel = new WarningsDialogViewModel(WarningDialogResult.Ok, dialogMessage) { Title = dialogTitle };
            Target.Parent.MainWarningPopupViewModel.ResultObservable().Subscribe(_ =>
            {
                Target.Parent.MainWarningPopupViewModel = null;
                Target.BackCommand.Execute(null);
            }).DisposeWith(this);
        }
    }
}
