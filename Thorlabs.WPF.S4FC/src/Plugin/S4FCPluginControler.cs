/*
 * Maps the host platform's controller calls onto the plugin's toolbar view model and services.
 * Connect, Disconnect and IsConnected go to the toolbar view model. Starting a host sequence
 * broadcasts a PlatformSequenceArgs message and stops HID polling, and stopping one broadcasts and
 * restarts polling.
 */
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using System;
using Thorlabs.PluginInterfaces;
using Thorlabs.WPF.S4FC.MessengerArgs;
using Thorlabs.WPF.S4FC.View;
using Thorlabs.WPF.S4FC.ViewModel;
using Thorlabs.WPF.SharedLibrary.DataServices;
using Thorlabs.WPF.SharedLibrary.Localization;
using Thorlabs.WPF.SharedLibrary.PoolingService;

namespace Thorlabs.WPF.S4FC.Plugin
{
    public class S4FCPluginControler : PluginControler
    {
        DataService dataService;
        ILocalizationService locService;
        IPoolingService poolingService;
        IMessenger messenger;
        ToolBarViewModel _toolBarViewModel;

        public S4FCPluginControler(IPluginUI pluginUi, UnityServiceLocator LocalServiceLocator)
        {
            locService = ServiceLocator.Current.GetInstance<ILocalizationService>();
            dataService = LocalServiceLocator.GetInstance<DataService>();
            poolingService = LocalServiceLocator.GetInstance<IPoolingService>();
            messenger = LocalServiceLocator.GetInstance<IMessenger>();

            // Assumes the UI's top view is a ToolBar whose DataContext is a ToolBarViewModel,
            // which is how S4FCPluginUI builds it.
            ToolBar toolBar = pluginUi.GetTopView() as ToolBar;
            _toolBarViewModel = toolBar.DataContext as ToolBarViewModel;
        }

        public override void Connect(string id)
        {
            string error;
            // On failure, the error text from the view model becomes the message of the thrown
            // Exception.
            if (!_toolBarViewModel.Connect(id, out error))
            {
                throw new Exception(error);
            }
        }

        public override void Disconnect()
        {
            _toolBarViewModel.Disconnect();
        }

        public override bool IsConnected()
        {
            return _toolBarViewModel.IsConnected;
        }

        public override void SetLocalization(string lanId)
        {
            // Switches language only when the requested id differs from the current language name.
            if (locService.CurrentLanguage.LanguageName != lanId) locService.SetLanguage(lanId);
        }


        public override void OnSequenceStarted()
        {
            // Subscribers are told about the sequence before polling stops.
            messenger.Send<PlatformSequenceArgs>(new PlatformSequenceArgs { IsStart=true});
            poolingService.StopPooling();
        }

        public override void OnSequenceStoped()
        {
            messenger.Send<PlatformSequenceArgs>(new PlatformSequenceArgs { IsStart = false });
            poolingService.StartPooling();
        }
    }
}
