/*
 * Drives the activation page: it attaches the Activate and Deactivate commands to the page view
 * model and keeps their enabled state current. Changes to the lookup message, serial key, password
 * or user name trigger RefreshCommands on the dispatcher, which checks the serial key's format and
 * re-evaluates both commands. Executing a command sets a busy message on the parent, calls the
 * activation service asynchronously and, back on the dispatcher, either shows a result dialog and
 * navigates back, or reports the error on the parent. Subscriptions are tied to this behaviour's
 * lifetime through DisposeWith.
 */
using System;
using System.Diagnostics;
using System.Reactive.Linq;
using Quasalia.Controls.SciChart.LicensingWizard.Services;
using Quasalia.Framework.Core;
using Quasalia.Framework.Core.Async;
using Quasalia.Framework.Core.Behaviours;
using Quasalia.Framework.Core.Observability;
using Quasalia.Framework.Presentation.Controls;

namespace Quasalia.Controls.SciChart.LicensingWizard.Pages
{
    public class ActivateDeactivateBehaviour : Behaviour<ActivationPageViewModel>
    {
        public const string ActivateUrl = "http://www.scichart.example/thank-you-for-activating-scichart";
        public const string DeactivateUrl = "http://www.scichart.example/thank-you-for-deactivating-scichart";
        private readonly IActivationClientService _activationClient;
        private readonly ISchedulerContext _schedulerContext;


        public ActivateDeactivateBehaviour(ActivationPageViewModel target, IActivationClientService activationClient, ISchedulerContext schedulerContext) : base(target)
        {
            _activationClient = activationClient;
            _schedulerContext = schedulerContext;

            target.ActivateCommand = new ActionCommand(OnActivate, CanActivate);
            target.DeactivateCommand = new ActionCommand(OnDeactivate, CanDeactivate);

            // CombineLatest emits only after each of the four sources has produced a value, then
            // again on any later change; the values are ignored and only used as a refresh signal.
            target.WhenPropertyChanged(x => x.UserLookupInProgressMessage)
                .CombineLatest(
                    target.WhenPropertyChanged(x => x.SerialKey),
                    target.WhenPropertyChanged(x => x.Password),
                    target.WhenPropertyChanged(x => x.UserName),
                    Tuple.Create)
                .ObserveOn(schedulerContext.Dispatcher)
                .Subscribe(_ => RefreshCommands())
                .DisposeWith(this);
        }

        /// <summary>
        /// Activation needs no lookup in progress, a user known to be valid and a well-formed key.
        /// For example IsValidUser null gives false through GetValueOrDefault, so the command stays
        /// disabled.
        /// </summary>
        private bool CanActivate()
        {
            if (Target.UserLookupInProgressMessage == null && Target.IsValidUser.GetValueOrDefault())
            {
                return Target.HasSerialKey;
            }
            return false;
        }

        /// <summary>
        /// Deactivation needs no serial key from the page because the service reads it from the
        /// installed licence.
        /// </summary>
        private bool CanDeactivate()
        {
            if (Target.UserLookupInProgressMessage == null)
            {
                return Target.IsValidUser.GetValueOrDefault();
            }
            return false;
        }

        private void OnActivate()
        {
            try
            {
                // The busy message is cleared again by OnActivationSuccessful or OnQueryError,
                // whichever way the call ends.
                Target.Parent.MainBusyMessage = "Activating Remotely...";

                // The continuation runs on the dispatcher scheduler so view-model properties are
                // set on the UI thread. Catch handles a faulted task, while the surrounding try
                // handles an exception thrown before a task is returned.
                _activationClient.ActivateAsync(Target.SerialKey, Target.UserName, Target.Password)
                    .Then(response =>
                    {
                        if (response != null && response.Success)
                        {
                            OnActivationSuccessful(true, response, "ACTIVATION SUCCESSFUL!", "Congratulations! SciChart has now been activated on this computer!");
                        }
                        else
                        {
                            // A null response is reported with an empty message; a failed one
                            // carries the server's or local error text.
                            OnQueryError("Activation failed", new Exception(response != null ? response.ActivationErrorMessage : ""));
                        }
                    }, _schedulerContext.Dispatcher)
                    .Catch(ex => OnQueryError("An error occurred trying to Activate SciChart", ex));

            }
            catch (Exception ex)
            {
                OnQueryError("An error occurred trying to Activate SciChart", ex);
            }
        }

        private void OnActivationSuccessful(bool wasActivate, Licensing.Core.ActivationResponse response, string dialogTitle, string dialogMessage)
        {
            Target.Parent.MainBusyMessage = null;
            // Failure to launch the thank-you page is swallowed so the success dialog is still
            // shown.
            try
            {
                Process.Start(wasActivate ? ActivateUrl : DeactivateUrl);
            }
            catch
            {
            }
            Target.Parent.MainWarningPopupViewModel = new WarningsDialogViewModel(WarningDialogResult.OK, dialogMessage)
                {
                    Title = dialogTitle
                };

            // When the user dismisses the dialog, clearing the popup disposes it through the
            // parent's setter, then the page navigates back.
            Target.Parent.MainWarningPopupViewModel.ResultObservable().Subscribe(_ =>
            {
                Target.Parent.MainWarningPopupViewModel = null;
                Target.BackCommand.Execute(null);
            }).DisposeWith(this);
        }

        private void OnQueryError(string message, Exception exception)
        {
            Target.Parent.Exception = new ExceptionViewModel(message, exception);
            Target.Parent.MainBusyMessage = null;
            // Clearing the lookup message re-enables the commands, since both Can methods require
            // it to be null and the change triggers RefreshCommands.
            Target.UserLookupInProgressMessage = null;
        }

        private void OnDeactivate()
        {
            try
            {
                Target.Parent.MainBusyMessage = "Deactivating Remotely...";

                // The service sends the serial key of the installed licence, so only the
                // credentials come from the page.
                _activationClient.DeactivateAsync(Target.UserName, Target.Password)
                    .Then(response =>
                    {
                        if (response != null && response.Success)
                        {
                            OnActivationSuccessful(false, response, "DEACTIVATION SUCCESSFUL", "SciChart has now been deactivated on this computer.");
                        }
                        else
                        {
                            OnQueryError("Deactivation failed", new Exception(response != null ? response.ActivationErrorMessage : ""));
                        }
                    }, _schedulerContext.Dispatcher)
                    .Catch(ex => OnQueryError("An error occurred trying to Deactivate SciChart", ex));
            }
            catch (Exception ex)
            {
                OnQueryError("An error occurred trying to Deactivate SciChart", ex);
            }
        }

        /// <summary>
        /// HasSerialKey is set before raising CanExecuteChanged because CanActivate reads it.
        /// </summary>
        private void RefreshCommands()
        {
            string serialKey = Target.SerialKey ?? string.Empty;
            // A Unicode hyphen is replaced with the ASCII '-' and whitespace trimmed, so a key in
            // the 8-4-4-4-12 hex form is accepted by Guid.TryParse; a null key becomes empty and
            // fails.
            serialKey = serialKey.Replace('‐', '-').Trim();

            Guid guid;
            Target.HasSerialKey = Guid.TryParse(serialKey, out guid);

            Target.ActivateCommand.RaiseCanExecuteChanged();
            Target.DeactivateCommand.RaiseCanExecuteChanged();
        }
    }
}
