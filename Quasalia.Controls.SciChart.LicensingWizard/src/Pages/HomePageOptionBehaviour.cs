/*
 * Drives the home page's choices and its server status. The constructor copies the configured
 * address into ServerUrl, creates NextCommand and ProxyCommand, and re-evaluates NextCommand
 * whenever one of the three option flags changes. It also starts an asynchronous ping whose
 * outcome sets IsServerOnline. NextCommand leads to OnNext, which swaps the parent's CurrentPage
 * to the page matching the chosen option.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Quasalia.Controls.SciChart.LicensingWizard.Services;
using Quasalia.Framework.Core.Async;
using Quasalia.Framework.Core.Behaviours;
using Quasalia.Framework.Core.Disposables;
using Quasalia.Framework.Core.Observability;

namespace Quasalia.Controls.SciChart.LicensingWizard.Pages
{
    public class HomePageOptionBehaviour : Behaviour<HomePageViewModel>
    {
        private readonly IActivationClientService _activationClient;
        private readonly ISchedulerContext _schedulerContext;

        public HomePageOptionBehaviour(HomePageViewModel target, IActivationClientService activationClient, ISchedulerContext schedulerContext, IActivationClientConfiguration clientConfig) : base(target)
        {
            _activationClient = activationClient;
            _schedulerContext = schedulerContext;

            Target.ServerUrl = clientConfig.Address;
            // Next is enabled only while at least one of the three options is set.
            Target.NextCommand = new ActionCommand(OnNext, () => Target.OptionActivate || Target.OptionManual || Target.OptionDeactivate);
            Target.ProxyCommand = new ActionCommand(OnProxySettings);

            // CombineLatest emits only after each of the three streams has produced a value. The
            // 10 ms Throttle on the dispatcher folds a burst of changes, such as one option
            // clearing as another is set, into a single CanExecute refresh.
            Target
                .WhenPropertyChanged(x => x.OptionActivate)
                .CombineLatest(
                    Target.WhenPropertyChanged(x => x.OptionManual),
                    Target.WhenPropertyChanged(x => x.OptionDeactivate),
                    Tuple.Create
                )
                .Throttle(TimeSpan.FromMilliseconds(10), schedulerContext.Dispatcher)
                .Subscribe(_ => Target.NextCommand.RaiseCanExecuteChanged())
                .DisposeWith(this);

            // Check to see if the licensing server is online or not
            Target.IsPingingServer = true;
            // Both outcomes clear IsPingingServer, and a null result counts as offline just like a
            // failed call.
            activationClient
                .HelloAsync()
                .Then(result =>
                {
                    Target.IsServerOnline = result != null;
                    Target.IsPingingServer = false;
                })
                .Catch(ex =>
                {
                    Target.IsServerOnline = false;
                    Target.IsPingingServer = false;
                });
        }

        private void OnProxySettings()
        {
            Target.Parent.CurrentPage = new ProxySettingsPageViewModel(Target.Parent);
        }

        public void OnNext()
        {
            // The flags are checked in this order, so if several are true the manual page wins,
            // then activation. With none set, nothing happens.
            if (Target.OptionManual)
            {
                Target.Parent.CurrentPage = new ManualActivationPageViewModel(Target.Parent);
            }
            else if (Target.OptionActivate)
            {
                Target.Parent.CurrentPage = new ActivationPageViewModel(Target.Parent);
            }
            else if (Target.OptionDeactivate)
            {
                Target.Parent.CurrentPage = new DeactivationPageViewModel(Target.Parent);
            }
        }
    }
}
