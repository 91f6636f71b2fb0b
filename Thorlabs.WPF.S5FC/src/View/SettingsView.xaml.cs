/*
 * Settings view that uses itself as data context and exposes the sequence-step and polling
 * intervals. Each setter ignores an unchanged value. Otherwise it writes the enum's integer into
 * the personalization config's app settings, saves the config and updates S5FCSpecs. The polling
 * setter also passes the new period to the pooling service resolved in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Unity;
using Thorlabs.WPF.SharedLibrary;
using Thorlabs.WPF.SharedLibrary.PoolingService;
using Thorlabs.WPF.S5FC.Common;

namespace Thorlabs.WPF.S5FC.View
{
    /// <summary>
    /// Interaction logic for SettingsView.xaml
    /// </summary>
    public partial class SettingsView : UserControl
    {
        IPoolingService poolingService;

        public Interval SequenceStepInterval
        {
            get { return S5FCSpecs.SequenceStepInterval; }
            set {
                // Returning early skips a config save when a binding writes back the current
                // value.
                if (value == S5FCSpecs.SequenceStepInterval) return;
                System.Configuration.Configuration config = ThorlabsProduct.PersonalizationConfig;
                // The setting is stored as the integer text, so Interval500ms becomes "500". The
                // key must already exist in app settings.
                config.AppSettings.Settings["SequenceStepInterval"].Value =((int)value).ToString();
                config.Save();
                S5FCSpecs.SequenceStepInterval = value; }
        }

        public Interval PollingInterval
        {
            get { return S5FCSpecs.PollingInterval; }
            set { if (value == S5FCSpecs.PollingInterval) return;
            S5FCSpecs.PollingInterval = value;
            System.Configuration.Configuration config = ThorlabsProduct.PersonalizationConfig;
            config.AppSettings.Settings["PollingInterval"].Value = ((int)value).ToString();
            config.Save();
            // The pooling service receives the period as an int, for example 200 for
            // Interval200ms.
            poolingService.SetInterval((int)S5FCSpecs.PollingInterval);
            }
        }

        public SettingsView( UnityServiceLocator localServiceLocator)
        {
            InitializeComponent();
            // With the view as its own DataContext, XAML bindings reach the two interval
            // properties.
            DataContext = this;
            poolingService = localServiceLocator.GetInstance<IPoolingService>();
        }
    }
}
