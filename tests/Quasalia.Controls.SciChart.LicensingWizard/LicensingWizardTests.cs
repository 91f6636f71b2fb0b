/*
 * Tests for the licensing wizard's activation client, two page view models and two helper classes,
 * run against an ActivationServerHost on a free loopback port. Wizard builds the Unity container
 * through Bootstrapper, expects Initialize to throw partway, then registers a thread-pool
 * scheduler context and the test's server address itself. Tests resolve IActivationClientService
 * from that container or construct page view models with a null argument, and the ProxySettings
 * test asserts that the page's ServerUrl is the address registered here. Page state changes
 * asynchronously, so tests poll it with WaitUntil. Disposing a Wizard stops its server, if one was
 * started.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reactive.Concurrency;
using System.Threading;
using System.Threading.Tasks;
using ActivationServer;
using Microsoft.Practices.Unity;
using Newtonsoft.Json.Linq;
using Quasalia.Controls.SciChart.LicensingWizard;
using Quasalia.Controls.SciChart.LicensingWizard.Pages;
using Quasalia.Controls.SciChart.LicensingWizard.Services;
using Quasalia.Framework.Core.Async;
using Quasalia.Framework.Core.Bootstrap;
using Xunit;

namespace Tests.LicensingWizard
{
    /// <summary>
    /// The wizard's container as App_Startup builds it (Bootstrapper with attributed type
    /// discovery), pointed at an activation server stand-in on a free local port. MainViewModel
    /// and the home page are not built: the version shown there comes from SciChartSurface, a WPF
    /// control, which does not load under Mono; the pages tested here get no parent.
    /// </summary>
    internal sealed class Wizard : IDisposable
    {
        /// <summary>
        /// Null when the Wizard is built with serverRunning false, which is why Dispose checks it.
        /// </summary>
        private readonly ActivationServerHost _server;

        public Wizard(bool serverRunning = true)
        {
            // The address is set even when no server starts, so client calls then go to a loopback
            // port with nothing listening.
            var port = FreePort();
            Address = string.Format("http://127.0.0.1:{0}/", port);
            if (serverRunning)
            {
                _server = new ActivationServerHost(port);
                _server.Start();
            }

            Container = new UnityContainer();
            var bootstrapper = new Bootstrapper(Container, new AttributedTypeDiscoveryService(new AssemblyDiscovery(new[] { "NUnit", ".Tests.", "vshost", "Common.Logging" })));
            // Initialize registers the exported services; its last two steps need the UI thread's
            // dispatcher and the App.config section, which the test host has neither of. The test
            // registers what they would: the thread pool in place of the UI thread, and the test's
            // server address in place of the section.
            Assert.ThrowsAny<Exception>(() => bootstrapper.Initialize());
            // The same SharedScheduler fills both slots of SchedulerContext, so work goes to
            // TaskScheduler.Default and Rx's Scheduler.Default rather than to a dispatcher.
            var pool = new SharedScheduler(TaskScheduler.Default, Scheduler.Default);
            Container.RegisterInstance<ISchedulerContext>(new SchedulerContext(pool, pool));
            // Registered after Initialize, so in Unity these instances replace any default
            // registration Initialize had already made for the same types.
            Container.RegisterInstance<IActivationClientConfiguration>(new ServerAddress { Address = Address });
        }

        public string Address { get; private set; }
        public UnityContainer Container { get; private set; }

        /// <summary>
        /// The activation client as the pages' behaviours get it.
        /// </summary>
        public IActivationClientService Client
        {
            // Resolved on every get, after the registrations made in the constructor.
            get { return Container.Resolve<IActivationClientService>(); }
        }

        /// <summary>
        /// Binding to port 0 lets the OS choose a free loopback port; stopping the listener
        /// releases it for the server or the proxy test to use.
        /// </summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Checks the condition before each 50 ms sleep, so a condition that already holds returns
        /// at once; once 20 s have passed without it holding, the test fails with "timed out".
        /// </summary>
        public static void WaitUntil(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20), "timed out");
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            if (_server != null)
                _server.Dispose();
        }

        /// <summary>
        /// Carries only the address; the container hands it out as the
        /// IActivationClientConfiguration.
        /// </summary>
        private class ServerAddress : IActivationClientConfiguration
        {
            public string Address { get; set; }
        }
    }

    /// <summary>
    /// xUnit does not run tests of one collection in parallel with each other.
    /// </summary>
    [Collection("LicensingWizard")]
    public class LicensingWizardTests
    {
        /// <summary>
        /// A fixed serial key; the server refuses activation for it, as the activation test
        /// asserts.
        /// </summary>
        private const string Serial = "5e0cbd6c-61d9-4c4c-9b2e-2b8a3c1f7d10";

        [Fact]
        public async Task ServerCheckOnlineAndWithNothingListening()
        {
            using (var wizard = new Wizard())
            {
                // A running server answers Hello with a non-null result; in the second block
                // nothing listens at the address, so the call throws with the unreachable message.
                Assert.NotNull(await wizard.Client.HelloAsync());
            }
            using (var wizard = new Wizard(serverRunning: false))
            {
                var error = await Assert.ThrowsAsync<Exception>(() => wizard.Client.HelloAsync());
                Assert.StartsWith("We were unable to reach the Activation Server", error.Message);
            }
        }

        [Fact]
        public void UserLookupWhileTypingIsRefused()
        {
            using (var wizard = new Wizard())
            {
                var page = new ActivationPageViewModel(null);
                // Setting serial key, user name and password starts a user lookup; the wait ends
                // when IsValidUser has a value and the in-progress message is cleared.
                page.SerialKey = Serial;
                page.UserName = "someone";
                page.Password = "secret";

                Wizard.WaitUntil(() => page.IsValidUser.HasValue && page.UserLookupInProgressMessage == null);
                Assert.False(page.IsValidUser);
                // A refused user leaves the activate command disabled.
                Assert.False(page.ActivateCommand.CanExecute(null));
                page.Dispose();
            }
        }

        [Fact]
        public async Task OnlineActivationIsRefusedWithTheServersMessage()
        {
            using (var wizard = new Wizard())
            {
                // The server's refusal arrives as a response with Success false and the server's
                // message, not as an exception.
                var response = await wizard.Client.ActivateAsync(Serial, "someone", "secret");

                Assert.False(response.Success);
                Assert.Equal("No activation is granted for serial key " + Serial + ".", response.ActivationErrorMessage);
            }
        }

        [Fact]
        public async Task OnlineDeactivationIsRefusedWithoutASerialKey()
        {
            using (var wizard = new Wizard())
            {
                var response = await wizard.Client.DeactivateAsync("someone", "secret");

                Assert.False(response.Success);
                Assert.Equal("Your current license has no serial key so cannot be deactivated", response.ActivationErrorMessage);
            }
        }

        [Fact]
        public void ManualRequestCarriesSerialUserAndMachine()
        {
            using (var wizard = new Wizard())
            {
                // The request is a JSON string; only serial key, user name, machine name and the
                // Activate flag are checked, not the password.
                var request = JObject.Parse(wizard.Client.GetRequestString(Serial, "someone", "secret"));

                Assert.Equal(Serial, (string)request["SerialKey"]);
                Assert.Equal("someone", (string)request["Username"]);
                Assert.Equal(Environment.MachineName, (string)request["MachineId"]);
                Assert.True((bool)request["Activate"]);
            }
        }

        [Fact]
        public void ProxyPageTestsTheSavedThenTheTypedSettings()
        {
            using (var wizard = new Wizard())
            {
                // The page starts from the registered address with the default proxy, and its
                // first check reaches the server.
                var page = new ProxySettingsPageViewModel(null);
                Assert.Equal(wizard.Address, page.ServerUrl);
                Assert.True(page.UseDefaultProxy);
                Wizard.WaitUntil(() => page.IsServerOnline == true);

                // A proxy where nothing listens: offline.
                page.UseDefaultProxy = false;
                page.UseDefaultCredentials = false;
                // FreePort gives a port with nothing listening, so the check through this proxy
                // fails.
                page.ProxyServer = "http://127.0.0.1:" + Wizard.FreePort() + "/";
                Wizard.WaitUntil(() => page.IsServerOnline == false);

                // The stand-in serves proxied requests for its own address too: online again.
                page.ProxyServer = wizard.Address;
                Wizard.WaitUntil(() => page.IsServerOnline == true);
                // Once the check that found the server has finished, the page no longer reports a
                // ping in progress.
                Assert.False(page.IsPingingServer);
                page.Dispose();
            }
        }

        [Fact]
        public void ProxyWithDefaultCredentialsSendsTheUsersLogin()
        {
            var proxy = new CredentialledProxy(true, null, true, null, null);

            Assert.NotNull(proxy.Credentials);
        }

        [Fact]
        public void PasswordHelperRoundTrip()
        {
            // The encrypted text differs from the input and decrypts back to it; Encrypt(null)
            // round-trips to an empty string, not null.
            var encrypted = PasswordHelper.Encrypt("proxy secret");

            Assert.NotEqual("proxy secret", encrypted);
            Assert.Equal("proxy secret", PasswordHelper.Decrypt(encrypted));
            Assert.Equal(string.Empty, PasswordHelper.Decrypt(PasswordHelper.Encrypt(null)));
        }
    }
}
