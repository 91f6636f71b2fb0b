/*
 * Lists the ports reported by the data service so the user can pick one, and hands the choice back
 * through SelectDevice and DialogResult. Port lookup runs on a background task, first from the
 * constructor and again from the Refresh button. Changes to the bound collection and to the
 * selection go through the Dispatcher to the UI thread. Both paths share the isRefreshing flag, so
 * a refresh request is ignored while one is still running.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Thorlabs.WPF.S5FC.DataServices;
using Thorlabs.WPF.S5FC.Model;
using Thorlabs.WPF.SharedLibrary.DataServices;
using Thorlabs.WPF.SharedLibrary.Localization;

namespace Thorlabs.WPF.S5FC.View
{
    /// <summary>
    /// Interaction logic for ConnectWindow.xaml
    /// </summary>
    public partial class ConnectWindow : Window
    {
        public static readonly DependencyProperty DeviceInfosProperty = DependencyProperty.Register("DeviceInfos", typeof(ObservableCollection<ConnectModel>), typeof(ConnectWindow));
        private S5FCDataService dataService;

        private bool isRefreshing;
        public ObservableCollection<ConnectModel> DeviceInfos
        {
            get { return (ObservableCollection<ConnectModel>)GetValue(DeviceInfosProperty); }
            set { SetValue(DeviceInfosProperty, value); }
        }
        public static readonly DependencyProperty SelectDeviceProperty = DependencyProperty.Register("SelectDevice", typeof(ConnectModel), typeof(ConnectWindow));

        public ConnectModel SelectDevice
        {
            get { return (ConnectModel)GetValue(SelectDeviceProperty); }
            set { SetValue(SelectDeviceProperty, value); }
        }
        public ConnectWindow(UnityServiceLocator LocalServiceLocator)
        {
            InitializeComponent();
            this.dataService = LocalServiceLocator.GetInstance<DataService>() as S5FCDataService;
            DeviceInfos = new ObservableCollection<ConnectModel>();
            // Set before the task starts, so a Refresh click that arrives before RefreshPort
            // begins is already ignored.
            isRefreshing = true;
            var t = new Task(() =>
            {
                RefreshPort();
            });
            t.Start();
        }

        private void RefreshPort()
        {
            isRefreshing = true;
            var ports = dataService.GetPorts();
            // On a null or empty result the previous list is kept, and the selection below falls
            // back to its first entry.
            if (ports != null && ports.Count > 0)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    DeviceInfos.Clear();
                }));
                // Only even indices are read. The bound i < Count - 1 also drops a trailing entry:
                // with 5 entries, i takes 0 and 2, so entries 0 and 2 are added and index 4 is
                // never reached.
                for (var i = 0; i < ports.Count - 1; i+=2)
                {
                    if (ports[i] == "")
                        continue;
                    // Invoke is synchronous, so the lambda reads ports[i] before the loop advances
                    // i.
                    Dispatcher.Invoke(new Action(() =>
                    {
                        DeviceInfos.Add(new ConnectModel() { Port = ports[i], Description = "" });
                    }));
                }
            }
            Dispatcher.Invoke(new Action(() =>
            {
                // Preselects the first port so OK works without a manual pick; this is null when
                // the list is empty.
                SelectDevice = DeviceInfos.FirstOrDefault();
            }));
            isRefreshing = false;
        }
        #region event


        private void Refresh_Click(object sender, RoutedEventArgs e)
        {
            if (isRefreshing)
                return;
            isRefreshing = true;
            var t = new Task(() =>
            {
                RefreshPort();
            });
            t.Start();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog returns true to the caller only through this path, and the caller then
            // reads SelectDevice.
            DialogResult = true;
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
        #endregion

    }
}
