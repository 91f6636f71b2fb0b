/*
 * Connects and disconnects one S4FC over a port picked in a dialog, mirrors the laser on/off
 * state, and opens the update and option windows. The constructor pulls every service from the
 * locator and subscribes to lost-link and report messages on the local messenger. OnConnect runs
 * Connect on a worker task, and a faulted continuation handles cleanup when it fails.
 * OnDeviceEnable and GetDeviceEnabled share the pauseUpdateControlPanel flag, so the first report
 * after a toggle is skipped. The main window title changes only when IsStandAlone is set.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Thorlabs.PluginInterfaces.MessengerArgs;
using Thorlabs.WPF.S4FC.DataServices;
using Thorlabs.WPF.S4FC.Model;
using Thorlabs.WPF.S4FC.View;
using Thorlabs.WPF.SharedLibrary;
using Thorlabs.WPF.SharedLibrary.DataServices;
using Thorlabs.WPF.SharedLibrary.Localization;
using Thorlabs.WPF.SharedLibrary.MessengerArgs;
using Thorlabs.WPF.SharedLibrary.Option;
using Thorlabs.WPF.SharedLibrary.PoolingService;

namespace Thorlabs.WPF.S4FC.ViewModel
{
    /// <summary>
    /// Toolbar commands and connection state for one S4FC. The laser state comes from the reports
    /// the main view model reads (GetReportArgs) and is written through the controls report.
    /// </summary>
    public class ToolBarViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Kept so it can be handed to ConnectWindow and UpdateViewModel, which resolve their own
        /// services from it.
        /// </summary>
        private UnityServiceLocator localServiceLocator;

        private S4FCDataService dataService;

        private ILocalizationService localizationService;

        private IPoolingService poolingService;

        private IMessenger messenger;

        private OptionService optionService;

        /// <summary>
        /// Holds the port number of the open connection. It is empty after a disconnect, a dropped
        /// link or a failed connect, and ConnectionDroped reports it in DeviceDisconnectArgs.
        /// </summary>
        private string _serialNo;

        /// <summary>
        /// One-shot flag. OnDeviceEnable sets it and the next GetReportArgs clears it, and that
        /// report's laser state is ignored.
        /// </summary>
        private bool pauseUpdateControlPanel;

        private bool _isStandAlone;

        private bool _isConnected;

        private bool _isConnecting;

        /// <summary>
        /// Starts false and is overwritten by each report GetDeviceEnabled accepts.
        /// </summary>
        private bool _isDeviceEnabled = false;

        /// <summary>
        /// False only while the option window opened by OnOptions is showing.
        /// </summary>
        private bool _isOptionEnabled = true;

        #endregion

        #region Properties

        public bool IsStandAlone
        {
            get { return _isStandAlone; }
            set
            {
                // Unlike the other setters, this one raises the change notification even when the
                // value is unchanged.
                _isStandAlone = value;
                RaisePropertyChanged("IsStandAlone");
            }
        }

        /// <summary>
        /// DeviceConnectedArgs goes out only when the value changes; the main view model
        /// initializes the device on it.
        /// </summary>
        public bool IsConnected
        {
            get { return _isConnected; }
            set
            {
                if (_isConnected == value)
                    return;
                _isConnected = value;
                messenger.Send(new DeviceConnectedArgs() { IsConnected = _isConnected });
                RaisePropertyChanged("IsConnected");
            }
        }

        public bool IsConnecting
        {
            get { return _isConnecting; }
            set
            {
                if (_isConnecting == value)
                    return;
                _isConnecting = value;
                // No PropertyChanged is raised here, so the only notice of this change is the
                // messenger message.
                messenger.Send(new DeviceConnectingArgs() { IsConnecting = IsConnecting });
            }
        }

        public bool IsDeviceEnabled
        {
            get { return _isDeviceEnabled; }
            set
            {
                if (_isDeviceEnabled == value)
                    return;
                _isDeviceEnabled = value;
                RaisePropertyChanged("IsDeviceEnabled");
            }
        }

        public bool IsOptionEnabled
        {
            get { return _isOptionEnabled; }
            set
            {
                if (_isOptionEnabled == value)
                    return;
                _isOptionEnabled = value;
                RaisePropertyChanged("IsOptionEnabled");
            }
        }
        #endregion

        #region Commands

        public ICommand ConnectCommand { get; private set; }

        public ICommand DeviceEnableCommand { get; private set; }

        public ICommand CheckforUpdatesCommand { get; private set; }

        public ICommand OptionsCommand { get; private set; }

        private void SetCommand()
        {
            // These commands have no can-execute check, so the handlers guard themselves;
            // OnConnect returns early while a connect is running.
            ConnectCommand = new RelayCommand(OnConnect);
            DeviceEnableCommand = new RelayCommand(OnDeviceEnable);
            CheckforUpdatesCommand = new RelayCommand(OnCheckforUpdates);
            OptionsCommand = new RelayCommand(OnOptions);
        }
        #endregion

        #region Constructors

        public ToolBarViewModel(UnityServiceLocator LocalServiceLocator)
        {
            this.localServiceLocator = LocalServiceLocator;
            optionService = localServiceLocator.GetInstance<OptionService>();
            // Resolved as DataService and used as S4FCDataService, which supplies TryOpenDevice,
            // GetID, ControlsData and SetReport.
            this.dataService = localServiceLocator.GetInstance<DataService>() as S4FCDataService;
            // Localization comes from the global ServiceLocator; every other service comes from
            // the per-device locator.
            this.localizationService = ServiceLocator.Current.GetInstance<ILocalizationService>();
            this.poolingService = localServiceLocator.GetInstance<IPoolingService>();
            this.messenger = localServiceLocator.GetInstance<IMessenger>();
            this.messenger.Register<ConnectionDropedArgs>(this, ConnectionDroped);
            this.messenger.Register<GetReportArgs>(this, GetDeviceEnabled);
            SetCommand();
        }
        #endregion

        #region Connection

        /// <summary>
        /// Opens the port and accepts it only when the device id names an S4FC. Returns false with
        /// error set otherwise.
        /// </summary>
        public bool Connect(string portNumber, out string error)
        {
            error = null;
            // A null port fails before the device is touched.
            if (portNumber == null)
            {
                error = "PortNumber not found";
                return false;
            }

            // TryOpenDevice fills in the error text itself when it fails.
            if (!dataService.TryOpenDevice(portNumber, out error))
            {
                return false;
            }

            string deviceId = null;
            try
            {
                deviceId = dataService.GetID();
            }
            catch (DeviceException)
            {
            }
            // The match is a case-insensitive substring test, so an id containing "s4fc" anywhere
            // is accepted.
            if (deviceId == null || !deviceId.ToUpper().Contains("S4FC"))
            {
                dataService.TryCloseDevice();
                error = "Device not found";
                return false;
            }

            _serialNo = portNumber;

            // IsConnected is set before pooling starts, so DeviceConnectedArgs goes out before the
            // first poll.
            IsConnected = true;
            poolingService.StartPooling();
            messenger.Send(new StatusMessageArgs(localizationService.GetString("InitializationCompleted")));
            // Invoke is needed because OnConnect runs this method on a worker task, not the UI
            // thread.
            if (_isStandAlone)
                DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                {
                    Application.Current.MainWindow.Title = "Thorlabs " + ThorlabsProduct.ProductShortDisplayName + " (" + portNumber + ")";
                }));

            // Cleared here only on success; on failure the faulted continuation in OnConnect
            // clears it.
            IsConnecting = false;
            return true;
        }

        /// <summary>
        /// Announces the disconnect first, then stops pooling, then closes the port.
        /// </summary>
        public void Disconnect()
        {
            IsConnected = false;
            poolingService.StopPooling();
            dataService.TryCloseDevice();
            // Cleared after the port is closed, matching the lost-link and failed-connect paths.
            _serialNo = "";
            if (_isStandAlone)
                DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                {
                    Application.Current.MainWindow.Title = "Thorlabs " + ThorlabsProduct.ProductShortDisplayName;
                }));
            messenger.Send(new StatusMessageArgs(localizationService.GetString("DeviceDisconnected")));
        }

        /// <summary>
        /// One command toggles the connection: disconnects when connected, otherwise asks for a port
        /// and connects on a worker task.
        /// </summary>
        private void OnConnect()
        {
            // Clicks are ignored while a connect task is still in flight.
            if (_isConnecting)
                return;
            if (IsConnected)
            {
                Disconnect();
                return;
            }

            var connectWindow = new ConnectWindow(localServiceLocator);
            connectWindow.Owner = Application.Current.MainWindow;
            connectWindow.Icon = new BitmapImage(new Uri(ThorlabsProduct.ProductIcoUri));
            connectWindow.SetBinding(Window.TitleProperty, localizationService.GetBindingExpress("NewConnection"));
            var r = connectWindow.ShowDialog();
            // ShowDialog returns a nullable bool, so the code continues only on an explicit true
            // with a device selected.
            if (r != null && r.Value && connectWindow.SelectDevice != null)
            {
                string error = null;
                string portNumber = connectWindow.SelectDevice.Port;
                // Set before the task exists, so a second click during the connect returns at the
                // guard above.
                IsConnecting = true;
                // The task is created unstarted so the continuation can be attached before t.Start
                // runs it.
                var t = new Task(() =>
                {
                    if (!Connect(portNumber, out error))
                    {
                        // Turns a false return into a fault, so the same cleanup continuation also
                        // handles exceptions thrown inside Connect.
                        throw new Exception();
                    }
                });
                // Runs only if the task faulted. It closes the port, posts ConnectFailed, and
                // resets the flags; Handle marks the exception observed.
                t.ContinueWith((x) =>
                {
                    dataService.TryCloseDevice();
                    messenger.Send(new StatusMessageArgs(localizationService.GetString("ConnectFailed")));
                    IsConnecting = false;
                    _serialNo = "";
                    x.Exception.Handle(ex => true);
                }, TaskContinuationOptions.OnlyOnFaulted);
                t.Start();
            }
        }

        /// <summary>
        /// Handler for a lost link reported over the messenger; the host hears of it on the default
        /// messenger.
        /// </summary>
        private void ConnectionDroped(ConnectionDropedArgs e)
        {
            // The port is closed before IsConnected goes false and before the host is told.
            dataService.TryCloseDevice();
            IsConnected = false;
            // The host is told on the default messenger, using the port number before it is
            // cleared on the next line.
            Messenger.Default.Send(new DeviceDisconnectArgs(_serialNo));
            _serialNo = "";
            if (_isStandAlone)
                DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                {
                    Application.Current.MainWindow.Title = "Thorlabs " + ThorlabsProduct.ProductShortDisplayName;
                    // The warning box appears only when the sender asked for it; the status
                    // message below is always sent.
                    if (e.IsShowWarning)
                        MessageBox.Show(Application.Current.MainWindow, localizationService.GetString("DeviceDisconnected"));
                }));
            messenger.Send(new StatusMessageArgs(localizationService.GetString("DeviceDisconnected")));
        }

        /// <summary>
        /// Takes the laser state from each report read; a state read before the user's last toggle
        /// is dropped.
        /// </summary>
        private void GetDeviceEnabled(GetReportArgs e)
        {
            // Example: the user turns the laser on, setting the flag. The next report, which may
            // have been read before SetReport took effect, is dropped and clears the flag, and the
            // report after that is applied.
            if (pauseUpdateControlPanel)
            {
                pauseUpdateControlPanel = false;
                return;
            }
            // The field is written directly and the notification is raised every time, even when
            // the state is unchanged.
            _isDeviceEnabled = e.IsLaserEnabled;
            RaisePropertyChanged("IsDeviceEnabled");
        }

        /// <summary>
        /// Turns the laser on or off through the controls report.
        /// </summary>
        private void OnDeviceEnable()
        {
            // The flag is set before the new value is written, so an older report cannot undo the
            // toggle in the UI.
            pauseUpdateControlPanel = true;
            // The UI flips at once, before the device has confirmed anything.
            IsDeviceEnabled = !_isDeviceEnabled;
            // Works on the result of Clone, not ControlsData itself, and changes only the laser
            // flag before sending it with SetReport.
            Controls_Data data = dataService.ControlsData.Clone();
            data.IsLaserEnabled = _isDeviceEnabled;
            dataService.SetReport(data);
        }

        private void OnCheckforUpdates()
        {
            var updateWindow = new UpdateWindow();
            // The view model gets the window instance as well as the locator.
            var vm = new UpdateViewModel(localServiceLocator, updateWindow);
            updateWindow.DataContext = vm;
            updateWindow.Owner = Application.Current.MainWindow;
            updateWindow.Icon = new BitmapImage(new Uri(ThorlabsProduct.ProductIcoUri));
            updateWindow.SetBinding(Window.TitleProperty, localizationService.GetBindingExpress("Update"));
            updateWindow.ShowInTaskbar = false;
            // Modal; the call returns only when the update window closes.
            updateWindow.ShowDialog();
        }

        private void OnOptions()
        {
            var optionVm = new OptionWindow(optionService);
            // The owner is set only when stand-alone; otherwise the dialog has no owner.
            if (IsStandAlone)
                optionVm.Owner = Application.Current.MainWindow;
            // Attached before ShowDialog, so IsOptionEnabled comes back on however the window is
            // closed.
            optionVm.Closed += (sender, e) => { IsOptionEnabled = true; };
            optionVm.SetBinding(Window.TitleProperty, localizationService.GetBindingExpress("Option"));
            // Turns the option button off for as long as the modal window is open.
            IsOptionEnabled = false;
            optionVm.ShowDialog();
        }
        #endregion
    }
}
