/*
 * Watches the user name and password on the activation page and looks up the account on the
 * licensing server once both are filled in and typing has paused. Each change to either field
 * yields a combined pair that goes to exactly one of two pipelines: non-empty pairs go to the
 * lookup, and pairs with an empty field clear the status. The lookup result comes back through
 * ProcessResponse, which sets IsValidUser or reports an error on the parent view model.
 */
using System;
using System.Reactive.Linq;
using System.Windows.Threading;
using Quasalia.Controls.SciChart.LicensingWizard.Services;
using Quasalia.Framework.Core;
using Quasalia.Framework.Core.Behaviours;
using Quasalia.Framework.Core.Async;
using Quasalia.Framework.Core.Observability;

namespace Quasalia.Controls.SciChart.LicensingWizard.Pages
{
    public class ActivationUserLookupBehaviour : Behaviour<ActivationPageViewModel>
    {        
        private readonly IActivationClientService _activationClient;

        public ActivationUserLookupBehaviour(ActivationPageViewModel target, IActivationClientService activationClient, ISchedulerContext schedulerContext) : base(target)
        {
            _activationClient = activationClient;
            // CombineLatest emits only after both properties have produced a value, then again on
            // every later change to either one.
            var usernamePasswordObservable = target.WhenPropertyChanged(x => x.UserName)
                                            .CombineLatest(target.WhenPropertyChanged(x => x.Password), (t,p) => Tuple.Create(t,p));

            usernamePasswordObservable
                .Where(t => !string.IsNullOrEmpty(t.Item1) && !string.IsNullOrEmpty(t.Item2))
                .Do(_ => Target.UserLookupInProgressMessage = "Verifying Your Account ...")
                .Throttle(TimeSpan.FromMilliseconds(1000), schedulerContext.Default)
                .Do(_ => Target.UserLookupInProgressMessage = "Just a moment! ...")
                .Select(tpl => activationClient.LookupUser(tpl.Item1, tpl.Item2).ToObservableEx())
                .Switch()
                .Subscribe(ProcessResponse)
                .DisposeWith(this);

            usernamePasswordObservable
                .Where(t => string.IsNullOrEmpty(t.Item1) || string.IsNullOrEmpty(t.Item2))
                .Subscribe(_ =>
                    {
                        Target.UserLookupInProgressMessage = null;
                        Target.IsValidUser = null;
                    })
                .DisposeWith(this);
        }

        /// <summary>
        /// Any exception thrown while reading the result is reported the same way as a faulted
        /// lookup, and the progress message is cleared in every case.
        /// </summary>
        public void ProcessResponse(ExceptionOrResult<Licensing.Core.LookupUserResponse> response)
        {
            try
            {
                if (response.IsFaulted)
                {
                    OnQueryError(response.Exception);
                }
                else
                {
                    Target.IsValidUser = response.Result.HasUserAccount;
                }
            }
            catch (Exception e)
            {
                OnQueryError(e);
            }
            finally
            {
                Target.UserLookupInProgressMessage = null;
            }
        }

        /// <summary>
        /// The error goes to the parent view model rather than to this page.
        /// </summary>
        private void OnQueryError(Exception exception)
        {
            Target.Parent.Exception = new ExceptionViewModel("An error occurred looking up your user account", exception);
        }
    }
}
