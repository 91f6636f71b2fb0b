/*
 * Routes the host's plugin calls for connecting, disconnecting, language and sequence start or
 * stop to the plugin's toolbar view model and shared services. The constructor takes the
 * localization service from the global service locator and the pooling service, messenger and data
 * service from the plugin's local locator. It then reaches the toolbar view model through the UI's
 * top view, so the plugin UI must already be built when this controller is created. Connection
 * state is read from the view model rather than kept here.
 */
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using System;
using Thorlabs.PluginInterfaces;
using Thorlabs.WPF.S5FC.MessengerArgs;
using Thorlabs.WPF.S5FC.View;
using Thorlabs.WPF.S5FC.ViewModel;
using Thorlabs.WPF.SharedLibrary.DataServices;
using Thorlabs.WPF.SharedLibrary.Localization;
using Thorlabs.WPF.SharedLibrary.PoolingService;

namespace Thorlabs.WPF.S5FC.Plugin
{
    /// <summary>
    /// The host's connection and sequence calls, passed on to the toolbar's view model.
    /// </summary>
    public class S5FCPluginControler : PluginControler
    {
        ILocalizationService locService;
        IPoolingService poolingService;
        IMessenger messenger;
        DataService dataService;
        ToolBarViewModel _toolBarViewModel;

        public S5FCPluginControler(IPluginUI pluginUi, UnityServiceLocator LocalServiceLocator)
        {
            // Localization comes from the global locator, unlike the other services.
            locService = ServiceLocator.Current.GetInstance<ILocalizationService>();
            poolingService = LocalServiceLocator.GetInstance<IPoolingService>();
            messenger = LocalServiceLocator.GetInstance<IMessenger>();
            dataService = LocalServiceLocator.GetInstance<DataService>();

            // The top view must be a ToolBar whose DataContext is a ToolBarViewModel, because
            // every connection call below goes through that view model.
            ToolBar toolBar = pluginUi.GetTopView() as ToolBar;
            _toolBarViewModel = toolBar.DataContext as ToolBarViewModel;
        }

        public override void Connect(string id)
        {
            string error;
            if (!_toolBarViewModel.Connect(id, out error))
            {
                // As ToolBarViewModel.OnConnect's cleanup: a refused device is not left open.
                dataService.TryCloseDevice();
                // The view model's error text becomes the exception message for the host.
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
            // The language is set only when it differs from the current one.
            if (locService.CurrentLanguage.LanguageName != lanId) locService.SetLanguage(lanId);
        }

        public override void OnSequenceStarted()
        {
            // Listeners are told about the sequence before pooling stops. On stop, they are told
            // before pooling restarts.
            messenger.Send<PlatformSequenceArgs>(new PlatformSequenceArgs { IsStart = true });
            poolingService.StopPooling();
        }

        public override void OnSequenceStoped()
        {
            messenger.Send<PlatformSequenceArgs>(new PlatformSequenceArgs { IsStart = false });
            poolingService.StartPooling();
        }
    }
}
