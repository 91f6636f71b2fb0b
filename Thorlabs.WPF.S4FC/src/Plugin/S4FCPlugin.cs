/*
 * Builds one S4FC device plugin: it sets the product's work and install directories, fills two
 * Unity containers with shared services, then creates the UI and, when hosted rather than
 * standalone, the SDK and controller. The global ServiceLocator holds only the localization
 * service. The local locator holds the messenger, the HID polling service, the data service and
 * the option pages, and is handed to every part the plugin creates. The constructor's order
 * matters: services must exist before the UI resolves them, and the UI must exist before the
 * controller reads its toolbar.
 */
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Microsoft.Win32;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Windows;
using Thorlabs.PluginInterfaces;
using Thorlabs.WPF.S4FC.Common;
using Thorlabs.WPF.S4FC.DataServices;
using Thorlabs.WPF.S4FC.View;
using Thorlabs.WPF.SharedLibrary;
using Thorlabs.WPF.SharedLibrary.Control;
using Thorlabs.WPF.SharedLibrary.DataServices;
using Thorlabs.WPF.SharedLibrary.Localization;
using Thorlabs.WPF.SharedLibrary.Option;
using Thorlabs.WPF.SharedLibrary.PoolingService;

namespace Thorlabs.WPF.S4FC.Plugin
{
    [Export(typeof(DevicePlugin))]
    public class S4FCPlugin : DevicePlugin
    {
        /// <summary>
        /// Locator for this plugin's own services, passed to the UI, SDK, controller and Settings
        /// page; Dispose resolves the polling and data services from it.
        /// </summary>
        private UnityServiceLocator _localServiceLocator;
        private bool isStandAlone;
        /// <summary>
        /// Stays null in standalone mode, so GetControler and GetDeviceSDK return null there.
        /// </summary>
        private S4FCPluginControler _pluginControler;
        private S4FCPluginUI _pluginUI;
        private S4FCSDK _pluginSDK;

        public S4FCPlugin(bool IsStandAlone)
        {
            isStandAlone = IsStandAlone;
            ThorlabsProduct.WorkDirectory = Environment.CurrentDirectory;
            if (isStandAlone)
            {
                ThorlabsProduct.InstallDirectory = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            }
            else
            {
                // Hosted mode reads AppPath from the product's HKLM key; if the key or the
                // directory is missing, InstallDirectory is left unchanged.
                using (var key = Registry.LocalMachine.OpenSubKey("Software\\Thorlabs\\" + ThorlabsProduct.ProductName))
                if (key != null)
                {
                    var path = Convert.ToString(key.GetValue("AppPath"));
                    if (Directory.Exists(path))
                        ThorlabsProduct.InstallDirectory = path;
                }
            }
            // Must run before the UI, SDK and controller are built, because each resolves its
            // services from _localServiceLocator.
            this.InitializeService();
            _pluginUI = new S4FCPluginUI(IsStandAlone, _localServiceLocator);
            if (!IsStandAlone)
            {
                _pluginSDK = new S4FCSDK(this._localServiceLocator);
                // Created after _pluginUI because the controller takes the toolbar view model from
                // the UI's top view.
                this._pluginControler = new S4FCPluginControler(_pluginUI, this._localServiceLocator);
            }
        }

        private void InitializeService()
        {
            UnityContainer unityDomainServiceContainer = new UnityContainer();
            UnityServiceLocator unityDomainServiceLocator = new UnityServiceLocator(unityDomainServiceContainer);
            // Replaces the process-wide locator provider, so ServiceLocator.Current, which the
            // controller uses for localization, resolves from this container.
            ServiceLocator.SetLocatorProvider(() => unityDomainServiceLocator);
            unityDomainServiceContainer.RegisterInstance<ILocalizationService>(LocalizationService.GetInstance());

            UnityContainer unityServiceContainer = new UnityContainer();
            _localServiceLocator = new UnityServiceLocator(unityServiceContainer);
            Messenger messengerService = new Messenger();

            var optionService = new OptionService();
            // The local locator is passed as Params, matching the single UnityServiceLocator
            // argument of SettingsView's constructor.
            optionService.Add(new OptionModel { DisplayName = "Settings", ViewType = typeof(SettingsView), Params= (object[])new object[] { _localServiceLocator } });
            // Language and About pages are added only in standalone mode.
            if (isStandAlone)
                optionService.Add(new OptionModel { DisplayName = "Language", ViewType = typeof(LocalizationOption) });
            if (isStandAlone)
                optionService.Add(new OptionModel { DisplayName = "About", ViewType = typeof(AboutControl), ShowTitle = false });

            unityServiceContainer.RegisterInstance<IMessenger>(messengerService);
            // The polling service gets the same messenger instance that is registered above.
            unityServiceContainer.RegisterInstance<IPoolingService>(new HIDPoolingService(messengerService));
            unityServiceContainer.RegisterInstance<DataService>(new S4FCDataService(GenericDeviceCommandProvider.Instance));
            unityServiceContainer.RegisterInstance<OptionService>(optionService);
        }

        public override PluginControler GetControler()
        {
            return _pluginControler;
        }

        public override IPluginUI GetPluginUI()
        {
            return _pluginUI;
        }

        public override DeviceSDK GetDeviceSDK()
        {
            return _pluginSDK;
        }

        /// <summary>
        /// Disposes the polling service first and the data service second.
        /// </summary>
        public override void Dispose()
        {
            _localServiceLocator.GetInstance<IPoolingService>().Dispose();
            _localServiceLocator.GetInstance<DataService>().Dispose();
        }
    }
}
