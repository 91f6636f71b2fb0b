/*
 * Builds the plugin's toolbar and main view and makes the shared and plugin themes available to
 * the whole application. The constructor does all of this once, and the getters return those same
 * instances on every call.
 */
using GalaSoft.MvvmLight.Threading;
using Microsoft.Practices.Unity;
using System;
using System.Windows;
using Thorlabs.PluginInterfaces;
using Thorlabs.WPF.S5FC.View;

namespace Thorlabs.WPF.S5FC.Plugin
{
    public class S5FCPluginUI : IPluginUI
    {
        private bool isStandAlone;
        ToolBar _toolBar;
        MainView _mainView;

        /// <summary>
        /// Needs Application.Current. The shared theme is merged before the plugin theme, so the
        /// plugin's keys win. Both are merged before the views are built so their styles resolve.
        /// </summary>
        public S5FCPluginUI(bool IsStandAlone, UnityServiceLocator LocalServiceLocator)
        {
            isStandAlone = IsStandAlone;
            // This captures the dispatcher of the calling thread, so the constructor should run on
            // the UI thread.
            DispatcherHelper.Initialize();
            ResourceDictionary sharedThemeDictionary = new ResourceDictionary();
            sharedThemeDictionary.Source = new Uri("pack://application:,,,/Thorlabs.WPF.SharedLibrary;component/Resources/Theme.xaml", UriKind.Absolute);
            Application.Current.Resources.MergedDictionaries.Add(sharedThemeDictionary);

            ResourceDictionary pluginThemeDictionary = new ResourceDictionary();
            pluginThemeDictionary.Source = new Uri("pack://application:,,,/Thorlabs.WPF.S5FC;component/Resources/Theme.xaml", UriKind.Absolute);
            Application.Current.Resources.MergedDictionaries.Add(pluginThemeDictionary);
            // Both views get the same stand-alone flag and service locator.
            _toolBar = new ToolBar(isStandAlone, LocalServiceLocator);
            _mainView = new MainView(isStandAlone, LocalServiceLocator);
        }

        public FrameworkElement GetTopView()
        {
            // The controller casts this view to ToolBar to find its view model.
            return _toolBar;
        }

        public FrameworkElement GetMainView()
        {
            return _mainView;
        }
    }
}
