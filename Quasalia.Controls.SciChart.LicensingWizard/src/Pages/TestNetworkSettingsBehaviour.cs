/*
 * Loads the saved proxy settings into the network settings page, wires Save and Cancel, and
 * re-tests the server whenever a proxy field changes. Settings are written only by SaveOptions, so
 * Cancel leaves the stored values untouched. Each test builds a CredentialledProxy from the page's
 * current, unsaved values and calls HelloAsync. OnResult then sets IsServerOnline and clears
 * IsPingingServer.
 */
using System;
using System.Reactive.Linq;
using Quasalia.Controls.SciChart.LicensingWizard.Services;
using Quasalia.Framework.Core;
using Quasalia.Framework.Core.Behaviours;
using Quasalia.Framework.Core.Async;
using Quasalia.Framework.Core.Observability;
using Quasalia.Controls.SciChart.LicensingWizard.Properties;

namespace Quasalia.Controls.SciChart.LicensingWizard.Pages
{
    public class TestNetworkSettingsBehaviour : Behaviour<ProxySettingsPageViewModel>
    {
        private readonly IActivationClientService _activationClient;

        public TestNetworkSettingsBehaviour(ProxySettingsPageViewModel target, IActivationClientConfiguration clientConfig,
            ISchedulerContext scheduler, IActivationClientService activationClient) : base(target)
        {
            _activationClient = activationClient;
            Target.ServerUrl = clientConfig.Address;

            // Populate Settings from App.Settings
            Target.UseDefaultCredentials = Properties.Settings.Default.UseDefaultCredentials;
            Target.UseDefaultProxy = Properties.Settings.Default.UseDefaultProxy;
            Target.ProxyServer = Properties.Settings.Default.ProxyAddress;
            Target.Username = Settings.Default.Username;

            // If the stored password cannot be decrypted, the page still opens with an empty
            // password instead of failing.
            try
            {
                Target.Password = PasswordHelper.Decrypt(Properties.Settings.Default.Password);
            }
            catch (System.Exception)
            {
                Target.Password = null;
            }

            Target.SaveCommand = new ActionCommand(() =>
            {
                // The page is left only after the settings have been saved. If saving throws, the
                // user stays on the page and the error is shown there.
                try
                {
                    SaveOptions();
                    target.Parent.CurrentPage = new HomePageViewModel(target.Parent);
                }
                catch (System.Exception e)
                {
                    target.Exception = new ExceptionViewModel(e);
                }
            });
            Target.CancelCommand = new ActionCommand(() => target.Parent.CurrentPage = new HomePageViewModel(target.Parent));

            // Marks a check as pending until the first response arrives.
            Target.IsPingingServer = true;
            Target.IsServerOnline = null;

            // Nothing is sent until each of the five properties has produced a value. After that,
            // any change restarts a one-second quiet period, so editing the proxy address
            // character by character sends a single test one second after the last edit.
            target.WhenPropertyChanged(x => x.ProxyServer)
                .CombineLatest(target.WhenPropertyChanged(x => x.Username), 
                               target.WhenPropertyChanged(x => x.Password),
                               target.WhenPropertyChanged(x => x.UseDefaultCredentials),
                               target.WhenPropertyChanged(x => x.UseDefaultProxy),
                               (s,u,p,dc,dp) => new { ProxyServer = s, Username = u, Password = p,UseDefaultCredentials = dc, UseDefaultProxy = dp})
                .Throttle(System.TimeSpan.FromMilliseconds(1000), scheduler.Default)
                .Do(_ =>
                    {
                        Target.IsPingingServer = true;
                        Target.IsServerOnline = null;
                    })
                .Select(args => activationClient.HelloAsync(new CredentialledProxy(args.UseDefaultProxy, args.ProxyServer, args.UseDefaultCredentials, args.Username, args.Password)).ToObservableEx())
                .Switch()
                .Subscribe(OnResult)
                .DisposeWith(this);
        }

        /// <summary>
        /// The server counts as online only when the call did not fault and returned a non-null
        /// response. Any exception while reading the result counts as offline.
        /// </summary>
        private void OnResult(ExceptionOrResult<Licensing.Core.HelloResponse> response)
        {
            try
            {
                Target.IsServerOnline = !response.IsFaulted && response.Result != null;
            }
            catch
            {
                Target.IsServerOnline = false;
            }
            finally
            {
                Target.IsPingingServer = false;
            }
        }

        /// <summary>
        /// The password is encrypted before it is stored. Save writes all five values together, and
        /// ServerUrl is not among them.
        /// </summary>
        private void SaveOptions()
        {
            Properties.Settings.Default.UseDefaultCredentials = Target.UseDefaultCredentials;
            Properties.Settings.Default.UseDefaultProxy = Target.UseDefaultProxy;
            Properties.Settings.Default.ProxyAddress = Target.ProxyServer;
            Properties.Settings.Default.Username = Target.Username;
            Properties.Settings.Default.Password = PasswordHelper.Encrypt(Target.Password);
            Properties.Settings.Default.Save();
        }
    }
}
