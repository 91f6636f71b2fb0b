/*
 * Drives the toolbar: it connects and disconnects the device, toggles its enable state, and opens
 * the profile, help, update, support, about and options actions. A connect starts with the modal
 * ConnectWindow and then runs Connect on a background task. Connect opens the port, checks the
 * identity reply, and starts the pooling service. State changes are broadcast over the local
 * messenger: connected and connecting flags, status texts and profile requests. Pooling ticks
 * arrive back as GetDeviceValueArgs, and a dropped connection arrives as ConnectionDropedArgs.
 * Title and message-box updates from worker threads go through DispatcherHelper.UIDispatcher.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Newtonsoft.Json;
using Thorlabs.PluginInterfaces.MessengerArgs;
using Thorlabs.WPF.S5FC.DataServices;
using Thorlabs.WPF.S5FC.Model;
using Thorlabs.WPF.S5FC.View;
using Thorlabs.WPF.SharedLibrary;
using Thorlabs.WPF.SharedLibrary.Control;
using Thorlabs.WPF.SharedLibrary.DataServices;
using Thorlabs.WPF.SharedLibrary.Localization;
using Thorlabs.WPF.SharedLibrary.MessengerArgs;
using Thorlabs.WPF.SharedLibrary.Option;
using Thorlabs.WPF.SharedLibrary.PoolingService;

namespace Thorlabs.WPF.S5FC.ViewModel
{
    public class ToolBarViewModel : ViewModelBase
    {
        #region Fields

        private UnityServiceLocator localServiceLocator;

        private S5FCDataService dataService;

        private ILocalizationService localizationService;

        private IPoolingService poolingService;

        private IMessenger messenger;

        private OptionService optionService;

        /// <summary>
        /// Holds the port name of the open connection, or "" after a disconnect or a failed
        /// connect.
        /// </summary>
        private string _serialNo;

        /// <summary>
        /// Guards OnTechSupport against re-entry while its worker is still running.
        /// </summary>
        private bool isSupportProcessing;


        /// <summary>
        /// Set by a user toggle of the enable state, so that a device read already in progress in
        /// GetDeviceEnabled does not overwrite the new value.
        /// </summary>
        private bool pauseUpdateControlPanel;

        #endregion

        #region Properties

        public bool IsStandAlone
        {
            get { return _isStandAlone; }
            set
            {
                _isStandAlone = value;
                RaisePropertyChanged("IsStandAlone");
            }
        }

        /// <summary>
        /// Changing this broadcasts DeviceConnectedArgs before raising PropertyChanged; setting the
        /// same value does neither.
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

        /// <summary>
        /// This setter only broadcasts DeviceConnectingArgs and raises no PropertyChanged. The
        /// _isConnecting flag also blocks OnConnect and OnTechSupport while it is set.
        /// </summary>
        public bool IsConnecting
        {
            get { return _isConnecting; }
            set
            {
                if (_isConnecting == value)
                    return;
                _isConnecting = value;
                messenger.Send(
                    new DeviceConnectingArgs() { IsConnecting = IsConnecting });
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

        public ICommand SaveProfileCommand { get; private set; }

        public ICommand LoadProfileCommand { get; private set; }

        public ICommand DeviceEnableCommand { get; private set; }

        public ICommand ViewHelpCommand { get; private set; }

        public ICommand CheckforUpdatesCommand { get; private set; }

        public ICommand TechSupportCommand { get; private set; }

        public ICommand AbouProductCommand { get; private set; }

        public ICommand OptionsCommand { get; private set; }

        private void SetCommand()
        {
            ConnectCommand = new RelayCommand(OnConnect);
            SaveProfileCommand = new RelayCommand(OnSaveProfile);
            LoadProfileCommand = new RelayCommand(OnLoadProfile);
            DeviceEnableCommand = new RelayCommand(OnDeviceEnable);
            ViewHelpCommand = new RelayCommand(OnViewHelp);
            CheckforUpdatesCommand = new RelayCommand(OnCheckforUpdates);
            TechSupportCommand = new RelayCommand(OnTechSupport);
            AbouProductCommand = new RelayCommand(OnAbouProduct);
            OptionsCommand = new RelayCommand(OnOptions);
        }
        #endregion

        #region Constructors
        private bool _isStandAlone;

        private bool _isConnected;

        private bool _isConnecting;

        private bool _isDeviceEnabled = false;

        private bool _isOptionEnabled = true;

        /// <summary>
        /// Registration with the messenger ties GetDeviceEnabled to each GetDeviceValueArgs and
        /// ConnectionDroped to each ConnectionDropedArgs sent on the local messenger.
        /// </summary>
        public ToolBarViewModel(UnityServiceLocator LocalServiceLocator)
        {
            this.localServiceLocator = LocalServiceLocator;
            optionService = localServiceLocator.GetInstance<OptionService>();
            this.dataService = localServiceLocator.GetInstance<DataService>() as S5FCDataService;
            this.localizationService = ServiceLocator.Current.GetInstance<ILocalizationService>();
            this.poolingService = localServiceLocator.GetInstance<IPoolingService>();
            this.messenger = localServiceLocator.GetInstance<IMessenger>();
            this.messenger.Register<ConnectionDropedArgs>(this, ConnectionDroped);
            this.messenger.Register<GetDeviceValueArgs>(this, GetDeviceEnabled);
            SetCommand();
        }
        #endregion

        #region Connection

        /// <summary>
        /// Runs on a worker task from OnConnect. It returns false with error set when no port is
        /// given, the port fails to open, or the identity reply lacks "sld" or "soa"
        /// (case-insensitive). On success it marks the device connected and starts pooling.
        /// </summary>
        public bool Connect(string portNumber, out string error)
        {
            error = null;
            if (portNumber == null)
            {
                error = "PortNumber not found";
                return false;
            }

            //try open device
            if (!dataService.TryOpenDevice(portNumber, out error))
            {
                return false;
            }

            //try get deviceId
            var deviceId = dataService.TryGetDeviceValue("*idn?\r");
            // A null reply counts as no device. For example, a reply containing "SLD" passes once
            // it is lowered to "sld".
            if (deviceId == null||(!deviceId.ToLower().Contains("sld")&&!deviceId.ToLower().Contains("soa")))
            {
                error = "Device not found";
                return false;
            }

            _serialNo = portNumber;

            //open success
            IsConnected = true;
            // Pooling starts only after the identity check passes, so periodic reads never hit an
            // unverified port.
            poolingService.StartPooling();//DON'T do initialize in pooling
            messenger.Send(new StatusMessageArgs(localizationService.GetString("InitializationCompleted")));
            // Only in stand-alone mode does the window title show the connected port.
            if (_isStandAlone)
                DispatcherHelper.UIDispatcher.Invoke(new Action(()=>
                {
                    //set mainW title
                    Application.Current.MainWindow.Title = "Thorlabs " +ThorlabsProduct.ProductShortDisplayName+" (" + portNumber + ")";
                }));

            // A failed connect leaves IsConnecting set here; OnConnect's fault continuation clears
            // it.
            IsConnecting = false;
            return true;
        }

        /// <summary>
        /// Stops pooling before closing the port so no pooling read runs against a closed device;
        /// IsConnected is cleared first so listeners see the disconnect at once.
        /// </summary>
        public void Disconnect()
        {
            IsConnected = false;
            poolingService.StopPooling();
            dataService.TryCloseDevice();
            _serialNo = "";
            if (_isStandAlone)
                DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                {
                    Application.Current.MainWindow.Title = "Thorlabs " + ThorlabsProduct.ProductShortDisplayName;
                }));
            messenger.Send(new StatusMessageArgs(localizationService.GetString("DeviceDisconnected")));
        }

        /// <summary>
        /// Acts as a toggle: while connected it disconnects, otherwise it asks for a port and
        /// connects in the background. Clicks during a running connect are ignored.
        /// </summary>
        private void OnConnect()
        {
            if(_isConnecting)
                return;
            //do disconnect
            if (IsConnected)
            {
                Disconnect();
                return;
            }

            //do connect
            var connectWindow = new ConnectWindow(localServiceLocator);
            connectWindow.Owner = Application.Current.MainWindow;
            connectWindow.Icon = new BitmapImage(new Uri(ThorlabsProduct.ProductIcoUri)); 
            var ls= ServiceLocator.Current.GetInstance<ILocalizationService>();
            connectWindow.SetBinding(Window.TitleProperty, ls.GetBindingExpress("NewConnection"));
            var r = connectWindow.ShowDialog();
            //do connect
            if (r != null && r.Value&&connectWindow.SelectDevice!=null)
            {
                string error=null;
                string portNumber = connectWindow.SelectDevice.Port;
                IsConnecting = true;
                var t = new Task(() =>
                {
                    // A false return is turned into an exception so the OnlyOnFaulted continuation
                    // below runs; the error text from Connect is not passed on.
                    if (!Connect(portNumber, out error))
                    {
                        throw new Exception();
                    }
                });
                t.ContinueWith((x) =>
                {
                    // Closes the port, which may already be open when only the identity check
                    // failed, and clears the connecting state.
                    dataService.TryCloseDevice();
                    messenger.Send(new StatusMessageArgs(localizationService.GetString("ConnectFailed")));
                    IsConnecting = false;
                    _serialNo = "";
                    // Marks the exception as observed so it does not stay unobserved on the
                    // faulted task.
                    x.Exception.Handle(ex =>
                    {
                        //do nothing
                        return true;
                    });

                }, TaskContinuationOptions.OnlyOnFaulted);
                t.Start();

            }
        }

        /// <summary>
        /// Handles a connection loss reported over the messenger: it closes the port, clears the
        /// state and tells listeners.
        /// </summary>
        private void ConnectionDroped(ConnectionDropedArgs e)
        {
            dataService.TryCloseDevice();
            IsConnected = false;
            // This goes to the global default messenger, not the local one, and must run before
            // _serialNo is cleared so it carries the lost port name.
            Messenger.Default.Send(new DeviceDisconnectArgs(_serialNo));
            _serialNo = "";
            if (_isStandAlone)
                DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                {
                    Application.Current.MainWindow.Title = "Thorlabs " + ThorlabsProduct.ProductShortDisplayName;
                    if (e.IsShowWarning)
                        MessageBox.Show(Application.Current.MainWindow,
                            ServiceLocator.Current.GetInstance<ILocalizationService>().GetString("DeviceDisconnected"));
                }));
            messenger.Send(new StatusMessageArgs(localizationService.GetString("DeviceDisconnected")));
        }
        /// <summary>
        /// Answers each pooling request by reading the enable state from the device. Any exception
        /// from the read is reported back by clearing e.IsConnected.
        /// </summary>
        private void GetDeviceEnabled(GetDeviceValueArgs e)
        {
            try
            {
                // Cleared before the read; if OnDeviceEnable sets it again while GetEnable runs,
                // the value read is dropped below.
                pauseUpdateControlPanel = false;

                if (e.IsCanceled)
                    return;
                var isEnabled = dataService.GetEnable();
                // Checked again after the device read, since the request may be canceled while
                // GetEnable runs.
                if (e.IsCanceled)
                    return;
                if (pauseUpdateControlPanel)
                    return;
                // Writes the backing field directly, skipping the setter's equality check, so
                // PropertyChanged is raised on every successful read.
                _isDeviceEnabled = isEnabled;
                RaisePropertyChanged("IsDeviceEnabled");
            }
            catch
            {
                e.IsConnected = false;
            }
        }

        private void OnSaveProfile()
        {
            messenger.Send(new SaveProfileEventArgs());
        }

        private void OnLoadProfile()
        {
            messenger.Send(new LoadProfileEventArgs());
        }
        /// <summary>
        /// Flips the shown state first, then writes it to the device; the pause flag keeps a
        /// pooling read that is already running from restoring the old value.
        /// </summary>
        private void OnDeviceEnable()
        {
            pauseUpdateControlPanel = true;
            IsDeviceEnabled = !_isDeviceEnabled;
            dataService.SetEnable(_isDeviceEnabled);
        }
        private void OnViewHelp()
        {
            // The directory check and the explorer launch run on a thread-pool thread; any
            // exception there is swallowed.
            ThreadPool.QueueUserWorkItem(x =>
            {
                try
                {
                    if (!Directory.Exists(ThorlabsProduct.HelpDocUri))
                    {
                        MessageBox.Show("Help file was not installed");
                        return;
                    }
                    System.Diagnostics.Process.Start("explorer.exe", ThorlabsProduct.HelpDocUri);
                    
                   
                }
                catch
                {
                }
            });
        }

        private void OnCheckforUpdates()
        {
            var updateWindow = new UpdateWindow();
            var vm = new UpdateViewModel(localServiceLocator, updateWindow);
            updateWindow.DataContext = vm;
            updateWindow.Owner = Application.Current.MainWindow;
            updateWindow.Icon = new BitmapImage(new Uri(ThorlabsProduct.ProductIcoUri));
            updateWindow.SetBinding(Window.TitleProperty, ServiceLocator.Current.GetInstance<ILocalizationService>().GetBindingExpress("Update"));
            updateWindow.ShowInTaskbar = false;
            updateWindow.ShowDialog();
        }


        /// <summary>
        /// Builds a support mail link that carries the hardware identity and software version, then
        /// opens it with the default handler. It is skipped while connecting or while a previous
        /// request is still running.
        /// </summary>
        private void OnTechSupport()
        {
            if (_isConnecting||isSupportProcessing)
                return;
            isSupportProcessing = true;
            Application.Current.MainWindow.Cursor=Cursors.Wait;
            ThreadPool.QueueUserWorkItem(w =>
            {
                try
                {
                    try
                    {
                        var error = "";
                        string hardwareVersion = null;
                        // The software version is read from the "Version" application setting.
                        var softwareVersion = ThorlabsProduct.AppConfig.AppSettings.Settings["Version"].Value;
                        //get firmWareVersion
                        if (dataService.IsConnected)
                        {
                            hardwareVersion = dataService.TryGetDeviceValue("*idn?\r");
                        }
                        else
                        {
                            // When no device is connected, the first listed port is opened just
                            // long enough to read its identity and is then closed.
                            var portNameList = dataService.GetPorts();
                            if (portNameList != null && portNameList.Count > 0)
                            {
                                var portName = portNameList[0];
                                if (dataService.TryOpenDevice(portName, out error))
                                {
                                    hardwareVersion = dataService.TryGetDeviceValue("*idn?\r");
                                    dataService.TryCloseDevice();
                                }    
                            }
                        }
                        // The identity and version texts are appended to the mail link, and each
                        // part is added only when it is not null.
                        var mainBody = ThorlabsProduct.TechSupportMailUrl;
                        if (hardwareVersion!=null)
                        {
                            mainBody += string.Format("The hardware is {0} .\r\n", hardwareVersion);
                        }
                        if (softwareVersion != null)
                        {
                            mainBody += string.Format("The software version is {0}.", softwareVersion);
                        }
                        // Passing the link to Process.Start opens it with the registered default
                        // handler; any failure here or above lands in the catch below.
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(mainBody));
                    }
                    catch
                    {
                        DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                        {
                            MessageBox.Show("No email client installed, please contact with techsupport@company.example.");
                        }));
                    }
                }
                finally
                {
                    // Runs on every path so the guard is released and the wait cursor is restored
                    // on the UI thread.
                    isSupportProcessing = false;
                    DispatcherHelper.UIDispatcher.Invoke(new Action(() =>
                    {
                        Application.Current.MainWindow.Cursor = Cursors.Arrow;
                    }));
                }
            });
        }

        private void OnAbouProduct()
        {
            var window = new AboutWindow( );
            window.Owner = Application.Current.MainWindow;
            window.Show();
        }

        /// <summary>
        /// IsOptionEnabled stays false while the options dialog is open. The Closed handler is
        /// attached before ShowDialog blocks, so it can set the flag back to true.
        /// </summary>
        private void OnOptions()
        {
            var optionVm = new OptionWindow(optionService);
            if (IsStandAlone)
                optionVm.Owner = Application.Current.MainWindow;
            optionVm.Closed += (sender, e) => { IsOptionEnabled = true; };
            optionVm.SetBinding(Window.TitleProperty, ServiceLocator.Current.GetInstance<ILocalizationService>().GetBindingExpress("Option"));
            IsOptionEnabled = false;
            optionVm.ShowDialog();
        }
        #endregion
    }
}
