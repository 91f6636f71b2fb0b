/*
 * Lets the user pick a device port in a dialog. The constructor and the Refresh button both run
 * RefreshPort on a background task, and it fills the bound DeviceInfos collection through the
 * window's dispatcher. The isRefreshing flag keeps a second refresh from starting while one is
 * running. OK and Cancel close the window and report the choice through DialogResult.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Thorlabs.WPF.S4FC.Model;
using Thorlabs.WPF.S4FC.DataServices;
using Thorlabs.WPF.S4FC.ViewModel;
using Thorlabs.WPF.SharedLibrary;
using Thorlabs.WPF.SharedLibrary.DataServices;
using System.Collections.ObjectModel;
using Microsoft.Practices.Unity;

namespace Thorlabs.WPF.S4FC.View
{
    /// <summary>
    /// ConnectWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ConnectWindow : Window
    {

        /// <summary>
        /// Comes from the service locator cast to S4FCDataService, so it is null if the registered
        /// DataService is another type.
        /// </summary>
        S4FCDataService dataService;
        /// <summary>
        /// Set before each refresh task starts and cleared when RefreshPort ends.
        /// </summary>
        private bool isRefreshing;

        /// <summary>
        /// Dependency property, so bindings see when the whole collection is replaced.
        /// </summary>
        public ObservableCollection<ConnectModel> DeviceInfos
        {
            get { return (ObservableCollection<ConnectModel>)GetValue(DeviceInfosProperty); }
            set { SetValue(DeviceInfosProperty, value); }
        }

        public static readonly DependencyProperty DeviceInfosProperty =
            DependencyProperty.Register("DeviceInfos", typeof(ObservableCollection<ConnectModel>), typeof(ConnectWindow));


        /// <summary>
        /// Set to the first listed port after each refresh, or null when the list is empty.
        /// </summary>
        public ConnectModel SelectDevice
        {
            get { return (ConnectModel)GetValue(SelectDeviceProperty); }
            set { SetValue(SelectDeviceProperty, value); }
        }

        public static readonly DependencyProperty SelectDeviceProperty =
            DependencyProperty.Register("SelectDevice", typeof(ConnectModel), typeof(ConnectWindow));

        public ConnectWindow(UnityServiceLocator LocalServiceLocator)
        {
            this.InitializeComponent();
            dataService = LocalServiceLocator.GetInstance<DataService>() as S4FCDataService;
            DeviceInfos = new ObservableCollection<ConnectModel>();

            // Set before the task starts, so a click that comes before RefreshPort runs is already
            // ignored.
            isRefreshing = true;
            Task t = new Task(() =>
            {
                RefreshPort();
            });
            t.Start();
        }


        /// <summary>
        /// Runs off the UI thread, so every change to bound properties goes through
        /// Dispatcher.Invoke.
        /// </summary>
        private void RefreshPort()
        {
            isRefreshing = true;
            var ports = dataService.GetPorts();

            // On a null or empty result the old list stays as it was.
            if (ports != null && ports.Count > 0)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    DeviceInfos.Clear();
                }));

                // Reads the list as pairs and takes only even indices: for
                // ["COM3","a","COM4","b","X"], i is 0 and 2, so "X" is never read.
                for (int i = 0; i < ports.Count - 1; i += 2)
                {
                    if (ports[i] != "" && !ports[i].ToLower().Contains(ThorlabsProduct.ProductShortDisplayName.ToLower()))
                    {
                        // Invoke is synchronous, so the lambda reads i before the loop advances
                        // it.
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            DeviceInfos.Add(new ConnectModel() { Port = ports[i], Description = "" });
                        }));
                    }
                }
            }


            this.Dispatcher.Invoke(new Action(() =>
            {
                SelectDevice = this.DeviceInfos.FirstOrDefault();
            }));

            isRefreshing = false;
        }

        /// <summary>
        /// Ignores clicks while a refresh is still running.
        /// </summary>
        private void Refresh_Click(object sender, RoutedEventArgs e)
        {
            if (isRefreshing)
                return;

            isRefreshing = true;
            Task t = new Task(() =>
            {
                RefreshPort();
            });
            t.Start();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}
