/*
 * Builds the S5FC device plugin, exported through MEF as a DevicePlugin. The constructor first
 * fixes the work and install directories, then builds the service containers, then creates the UI.
 * That order matters because the UI and the SDK both receive _localServiceLocator. A stand-alone
 * instance gets only the UI, so GetControler and GetDeviceSDK return null for it. Dispose releases
 * the pooling and data services registered in the local container.
 */
using System;
using System.Windows.Controls;
using Microsoft.Practices.ServiceLocation;
using Thorlabs.WPF.S5FC.DataServices;
using Thorlabs.WPF.S5FC.View;
using Thorlabs.PluginInterfaces;
using Microsoft.Practices.Unity;
using System.ComponentModel.Composition;
using Thorlabs.WPF.SharedLibrary.Localization;
using GalaSoft.MvvmLight.Messaging;
using Thorlabs.WPF.SharedLibrary.PoolingService;
using Thorlabs.WPF.SharedLibrary;
using Thorlabs.WPF.SharedLibrary.DataServices;
using Microsoft.Win32;
using System.Diagnostics;
using System.IO;
using Thorlabs.WPF.SharedLibrary.Option;


namespace Thorlabs.WPF.S5FC.Plugin
{
    [Export(typeof(DevicePlugin))]
    public class S5FCPlugin : DevicePlugin
    {
        private UnityServiceLocator _localServiceLocator;

        bool isStandAlone;
        S5FCPluginControler _pluginControler;
        S5FCPluginUI _pluginUI;
        S5FCSDK _pluginSDK;
        public S5FCPlugin(bool IsStandAlone)
        {         

            this.isStandAlone = IsStandAlone;
            ThorlabsProduct.WorkDirectory = Environment.CurrentDirectory;//work directory for hardware setting, or source data
            if (isStandAlone)
            {
                // In stand-alone mode the install directory is the folder of the running
                // executable, not the current directory used as WorkDirectory.
                ThorlabsProduct.InstallDirectory  = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            }
            else
            {
                // When hosted, the install directory comes from the AppPath value under HKLM. If
                // the key is missing or the path does not exist, InstallDirectory is left as it
                // was.
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"Software\Thorlabs\" + ThorlabsProduct.ProductName);
                if (regKey != null)
                {
                    object pathObj = regKey.GetValue("AppPath");
                    string path = Convert.ToString(pathObj);
                    if (Directory.Exists(path))
                    {
                        ThorlabsProduct.InstallDirectory  = path;
                    }
                    regKey.Close();
                }
            }

            InitializeService();

            _pluginUI = new S5FCPluginUI(IsStandAlone, _localServiceLocator);
            if (!IsStandAlone)
            {
                _pluginSDK = new S5FCSDK(_localServiceLocator);
                _pluginControler = new S5FCPluginControler(_pluginUI, _localServiceLocator);
            }


        }
        /// <summary>
        /// Replaces the process-wide ServiceLocator provider with a container that holds only
        /// localization. Device services go into a separate local container reached through
        /// _localServiceLocator. The same Messenger instance is registered and also handed to
        /// PoolingService, so both share one message channel.
        /// </summary>
        private void InitializeService()
        {
            //global service: localization
            UnityContainer global = new UnityContainer();
            UnityServiceLocator globalServiceLocator = new UnityServiceLocator(global);
            ServiceLocator.SetLocatorProvider(() => globalServiceLocator);
            global.RegisterInstance<ILocalizationService>(LocalizationService.GetInstance());
            UnityContainer local = new UnityContainer();
            _localServiceLocator = new UnityServiceLocator(local);

            Messenger messenger = new Messenger();

            OptionService optionService = new OptionService();
            if (isStandAlone)
            {
                // The language option is offered only in stand-alone mode. The Settings option
                // below gets the local locator as a view parameter.
                optionService.Add(new OptionModel { DisplayName = "Language", ViewType = typeof(LocalizationOption) });

            }
            optionService.Add(new OptionModel { DisplayName = "Settings", ViewType = typeof(Thorlabs.WPF.S5FC.View.SettingsView),Params=new object[] { _localServiceLocator } });
            local.RegisterInstance<IMessenger>(messenger);
            local.RegisterInstance<IPoolingService>(new PoolingService(messenger));

            local.RegisterInstance<DataService>(new S5FCDataService(Thorlabs.WPF.S5FC.DataServices.GenericDeviceCommandProvider.Instance));
            local.RegisterInstance<OptionService>(optionService);

        }

        #region IPlugin 成员

        public override PluginControler GetControler()
        {
            return _pluginControler;
        }

        public override IPluginUI GetPluginUI()
        {
            return _pluginUI;
        }

        public override Thorlabs.PluginInterfaces.DeviceSDK GetDeviceSDK()
        {
            return _pluginSDK;
        }

        public override void Dispose()
        {
            _localServiceLocator.GetInstance<IPoolingService>().Dispose();
            _localServiceLocator.GetInstance<DataService>().Dispose();
        }

        #endregion
    }
}
