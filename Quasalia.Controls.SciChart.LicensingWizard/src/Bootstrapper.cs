/*
 * Wires the application's services into the Unity container on top of the base bootstrapper.
 * Initialize first runs the base registration, then adds an ISchedulerContext with one UI-thread
 * scheduler and one thread-pool scheduler. Finally it asks the app config for the activation
 * client configuration and registers that instance.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Concurrency;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Quasalia.Controls.SciChart.LicensingWizard.Pages;
using Quasalia.Controls.SciChart.LicensingWizard.Services;
using Quasalia.Framework.Core;
using Quasalia.Framework.Core.Async;
using Quasalia.Framework.Core.Bootstrap;
using Quasalia.Framework.Core.Observability;
using Microsoft.Practices.Unity;

namespace Quasalia.Controls.SciChart.LicensingWizard
{
    public class Bootstrapper : QuasaliaBootstrapper
    {
        public Bootstrapper(IUnityContainer container, IAttributedTypeDiscoveryService attributedTypeDiscovery)
            : base(container, attributedTypeDiscovery)
        {
            // Set in the constructor so the static default is in place before Initialize runs and
            // before any ExceptionViewModel is built.
            ExceptionViewModel.DefaultSupportEmailUri = "mailto:support@calrevo.example";
        }

        public override void Initialize()
        {
            base.Initialize();

            // TaskScheduler.FromCurrentSynchronizationContext throws when the calling thread has
            // no synchronization context, so Initialize must run on the UI thread, as it does from
            // App_Startup. The first SharedScheduler targets the UI dispatcher, the second the
            // thread pool.
            Container.RegisterInstance<ISchedulerContext>(new SchedulerContext(
                new SharedScheduler(TaskScheduler.FromCurrentSynchronizationContext(), DispatcherScheduler.Current),
                new SharedScheduler(TaskScheduler.Default, System.Reactive.Concurrency.Scheduler.Default)));

            // IActivationClientConfiguration
            var cfg = Container
                .Resolve<ILicensingWizardAppConfig>()
                .GetActivationClientConfiguration();
            // This must come after base.Initialize, since Unity cannot resolve
            // ILicensingWizardAppConfig unless it was registered first. Registering the instance
            // here makes Unity return this object for IActivationClientConfiguration.
            Container.RegisterInstance<IActivationClientConfiguration>(cfg);
        }
    }
}
