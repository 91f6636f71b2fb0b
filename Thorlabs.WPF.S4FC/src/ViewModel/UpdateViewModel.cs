/*
 * Checks for and downloads software updates, and drives a firmware-update wizard for a serial
 * device, reporting progress as colored lines in a rich text box. The wizard moves through
 * FirmwareUpdateStep values 1 to 3. Each change runs that page's loader, and pageMoveNext picks
 * the next step according to _firmwareUpdateMode. A hex or zip image is loaded and checked against
 * the device's VID, PID and version before OnUpdate writes it on a background task. Version
 * checks, downloads, opening the device and updating run off the UI thread, so sendMessage
 * marshals to the dispatcher and flags such as _isConnecting and _isrequesting block re-entry
 * while work is pending.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Input;
using Thorlabs.WPF.SharedLibrary;
using Thorlabs.WPF.SharedLibrary.Common;
using Thorlabs.WPF.SharedLibrary.DeviceDataService;
using Thorlabs.WPF.SharedLibrary.Localization;
using Thorlabs.WPF.SharedLibrary.Logger;
using Thorlabs.WPF.SharedLibrary.MessengerArgs;
using Thorlabs.WPF.SharedLibrary.SoftwareUpdate;
using Thorlabs.WPF.S4FC.View;
using Microsoft.Win32;
using System.Windows.Controls;

namespace Thorlabs.WPF.S4FC.ViewModel
{
    public class UpdateViewModel : ViewModelBase
    {
        ILocalizationService localizationService;
        IDataService _dataService;
        IMessenger _messenger;

        UpdateWindow _updateWindow;

        FlowDocument _messageDocument;
        RichTextBox _messageRichTextBox;
        FirmwareUpdateService firmwareUpdateService;
        SoftwareUpdateService softwareUpdateService;
        /// <summary>
        /// Selects both the update routine (UpdateWithHeader when NotInBootLoader,
        /// UpdateWithoutHeader otherwise) and the order of wizard pages in pageMoveNext.
        /// </summary>
        FirmwareUpdateMode _firmwareUpdateMode;
        /// <summary>
        /// Device and hex-image descriptions, whose VID, PID and VER loadHexFile compares. In
        /// InBootLoader mode _deviceDSC is read from the bootloader during loading; otherwise its
        /// existing value is used.
        /// </summary>
        Description _deviceDSC;
        Description _hexDSC;
        
        /// <summary>
        /// Re-entry guards. _isConnecting is held during a connect or disconnect and also blocks
        /// OnRefresh; _isrequesting stops a second version check while one runs.
        /// </summary>
        bool _isConnecting = false;
        bool _isrequesting = false;

        bool _isConnected = false;
        bool _isUpdating = false;
        bool _isRefreshEnabled = false;
        bool _isDownloadSoftwareEnable = false;

        string _selectedDevice = null;
        string _hexFileText = "";
        string _softwareStatus = "";
        string _currentSoftwareVersion = "";
        string _latestSoftwareVersion = "";

        int _firmwareUpdateStep = 0;
        int _progress = 0;

        /// <summary>
        /// One source shared by every OnUpdate call. A second OnUpdate during an update cancels it,
        /// and the faulted continuation reads this token to tell a cancel from a failure.
        /// </summary>
        CancellationTokenSource _cts = new CancellationTokenSource();

        public string HexFileText
        {
            get
            {
                return _hexFileText;
            }
            set
            {
                if (_hexFileText == value)
                    return;
                _hexFileText = value;
                RaisePropertyChanged(() => HexFileText);
            }
        }

        /// <summary>
        /// Replacing the collection raises PropertyChanged, whereas RefreshPort and the connect
        /// page loader clear and refill the existing one, which the ObservableCollection reports
        /// itself.
        /// </summary>
        ObservableCollection<string> _devices = new ObservableCollection<string>();
        public ObservableCollection<string> Devices
        {
            get { return _devices; }
            set
            {
                if (_devices == value)
                    return;

                _devices = value;
                RaisePropertyChanged(() => Devices);
            }
        }

        public string SelectedDevice
        {
            get { return _selectedDevice; }
            set
            {
                if (_selectedDevice == value)
                    return;

                _selectedDevice = value;
                RaisePropertyChanged(() => SelectedDevice);
            }
        }

        /// <summary>
        /// Setting 1, 2 or 3 runs the connect, load-hex or confirm page loader before
        /// PropertyChanged is raised, so the loader's messages and device list are in place when
        /// the view switches; other values only raise the event. Assigning the current value
        /// returns early, so a loader never reruns for the same step.
        /// </summary>
        public int FirmwareUpdateStep
        {
            get { return _firmwareUpdateStep; }
            set
            {
                if (_firmwareUpdateStep == value)
                    return;

                _firmwareUpdateStep = value;
                if (_firmwareUpdateStep == 1)
                {
                    FwUpdateConnectPage_Loaded();
                }
                else if (_firmwareUpdateStep == 2)
                {
                    FwUpdateLoadHexPage_Loaded();
                }
                else if (_firmwareUpdateStep == 3)
                {
                    FwUpdateConfirmPage_Loaded();
                }
                RaisePropertyChanged(() => FirmwareUpdateStep);
            }
        }

        public bool IsConnected
        {
            get { return _isConnected; }
            set
            {
                if (_isConnected == value)
                    return;

                _isConnected = value;
                RaisePropertyChanged(() => IsConnected);
            }
        }

        public bool IsUpdating
        {
            get { return _isUpdating; }
            set
            {
                if (_isUpdating == value)
                    return;

                _isUpdating = value;
                RaisePropertyChanged(() => IsUpdating);
            }
        }

        bool _isUpdateEnabled = true;
        public bool IsUpdateEnabled
        {
            get { return _isUpdateEnabled; }
            set
            {
                if (_isUpdateEnabled == value)
                    return;

                _isUpdateEnabled = value;
                RaisePropertyChanged(() => IsUpdateEnabled);
            }
        }

        public bool IsRefreshEnabled
        {
            get { return _isRefreshEnabled; }
            set
            {
                if (_isRefreshEnabled == value)
                    return;

                _isRefreshEnabled = value;
                RaisePropertyChanged(() => IsRefreshEnabled);
            }
        }


        public int Progress
        {
            get { return _progress; }
            set
            {
                if (_progress == value)
                    return;

                _progress = value;
                RaisePropertyChanged(() => Progress);
            }
        }

        public bool IsDownloadSoftwareEnable
        {
            get { return _isDownloadSoftwareEnable; }
            set
            {
                if (_isDownloadSoftwareEnable == value)
                    return;

                _isDownloadSoftwareEnable = value;
                RaisePropertyChanged(() => IsDownloadSoftwareEnable);
            }
        }

        public string SoftwareStatus
        {
            get { return _softwareStatus; }
            set
            {
                if (_softwareStatus == value)
                    return;

                _softwareStatus = value;
                RaisePropertyChanged(() => SoftwareStatus);
            }
        }

        public string CurrentSoftwareVersion
        {
            get { return _currentSoftwareVersion; }
            set
            {
                if (_currentSoftwareVersion == value)
                    return;

                _currentSoftwareVersion = value;
                RaisePropertyChanged(() => CurrentSoftwareVersion);
            }
        }

        public string LatestSoftwareVersion
        {
            get { return _latestSoftwareVersion; }
            set
            {
                if (_latestSoftwareVersion == value)
                    return;

                _latestSoftwareVersion = value;
                RaisePropertyChanged(() => LatestSoftwareVersion);
            }
        }

        /// <summary>
        /// Any exception from Dispose, including one from the service field being null, is
        /// swallowed so window closing goes on.
        /// </summary>
        public void OnClose(object sender, EventArgs e)
        {
            try
            {
                firmwareUpdateService.Dispose();
            }
            catch
            {
            }
        }

        public ICommand CheckSoftwareUpdateCommand { get; private set; }
        public ICommand DownloadSoftwareUpdateCommand { get; private set; }

        public ICommand SelectHexFileCommand { get; private set; }
        public ICommand RefreshCommand { get; private set; }
        public ICommand ConnectCommand { get; private set; }
        public ICommand UpdateCommand { get; private set; }

        /// <summary>
        /// Wires the two software-update commands and starts a version check at once, so the
        /// version and status properties fill in asynchronously after construction.
        /// </summary>
        public UpdateViewModel(UnityServiceLocator localServiceLocator, UpdateWindow updateWindow)
        {
            CheckSoftwareUpdateCommand = new RelayCommand(OnCheckSoftwareUpdate);
            DownloadSoftwareUpdateCommand = new RelayCommand(OnDownloadSoftwareUpdate);
            softwareUpdateService = new SoftwareUpdateService();
            localizationService = ServiceLocator.Current.GetInstance<ILocalizationService>();
            OnCheckSoftwareUpdate();
        }

        /// <summary>
        /// Only the percentage reaches the view; the log and status text passed in are ignored.
        /// </summary>
        private void FirmwareUpdateService_OnUpdateStatus(string Log, string Status, int Percent)
        {
            Progress = Percent;
        }

        private void FwUpdateLoadHexPage_Loaded()
        {
            sendMessage(localizationService.GetString("SelectHex"), Colors.Black);
        }

        /// <summary>
        /// Outside the bootloader, refresh is disabled and the list holds just the data service's
        /// serial number. If the data service still has the device open, it is closed first, and a
        /// ConnectionDropedArgs with IsShowWarning false is sent through the messenger so other
        /// listeners hear of the drop without a warning. In bootloader mode the list comes from the
        /// port scan instead.
        /// </summary>
        private void FwUpdateConnectPage_Loaded()
        {
            if (_firmwareUpdateMode == FirmwareUpdateMode.NotInBootLoader)
            {
                IsRefreshEnabled = false;
                Devices.Clear();
                Devices.Add(_dataService.SerialNO);
                SelectedDevice = Devices.FirstOrDefault();
                if (_dataService.IsConnected)
                {
                    _dataService.TryCloseDevice();
                    ConnectionDropedArgs args = new ConnectionDropedArgs();
                    args.IsShowWarning = false;
                    _messenger.Send(args);
                }
                sendMessage(localizationService.GetString("RestartAndConnect"), Colors.Black);

            }
            else
            {
                IsRefreshEnabled = true;
                RefreshPort();
                sendMessage(localizationService.GetString("SelectToConnect"), Colors.Black);
            }
        }

        private void FwUpdateConfirmPage_Loaded()
        {
            sendMessage(localizationService.GetString("ConfirmUpdate"), Colors.Black);
        }

        private void OnCheckSoftwareUpdate()
        {
            if (_isrequesting)
                return;
            _isrequesting = true;

            // Properties are set from the worker thread. The continuation runs only if the task
            // does not finish normally, e.g. when IsUpdateAvailable throws. It then overwrites any
            // values already set, disables download and clears _isrequesting, which the body never
            // reached. Handle returning true for every inner exception marks them all observed, so
            // none is rethrown.
            Task.Factory.StartNew(() =>
            {
                CurrentSoftwareVersion = softwareUpdateService.CurVersion;
                if (softwareUpdateService.IsUpdateAvailable())
                {
                    SoftwareStatus = localizationService.GetString("CanUpdate");
                }
                else
                {
                    SoftwareStatus = localizationService.GetString("LatestVersionMsg");
                }
                LatestSoftwareVersion = softwareUpdateService.LatestVersion;

                _isrequesting = false;
                IsDownloadSoftwareEnable = true;
            }).ContinueWith((t) =>
            {
                SoftwareStatus = localizationService.GetString("VersionNotFound");
                IsDownloadSoftwareEnable = false;
                CurrentSoftwareVersion = "";
                LatestSoftwareVersion = "";

                _isrequesting = false;
                t.Exception.Handle((x) =>
                {
                    return true;
                });
            }, TaskContinuationOptions.NotOnRanToCompletion);
        }


        /// <summary>
        /// Runs on the thread pool, where an escaping exception would end the process, so it is
        /// logged instead.
        /// </summary>
        private void OnDownloadSoftwareUpdate()
        {
            ThreadPool.QueueUserWorkItem(x =>
            {
                try
                {
                    softwareUpdateService.DownloadUpdate();
                }
                catch (Exception ex)
                {
                    LogHelper.Error("Failed to download update. " + ex);
                }
            });
        }

        /// <summary>
        /// Skipped while connecting, because RefreshPort clears Devices and resets SelectedDevice,
        /// which the connect task reads.
        /// </summary>
        private void OnRefresh()
        {
            if (_isConnecting)
                return;
            RefreshPort();
        }

        /// <summary>
        /// Toggles the connection. Disconnecting runs synchronously. Connecting opens
        /// SelectedDevice on a background task and, on success, advances the wizard through
        /// pageMoveNext. No device is opened when SelectedDevice is null or empty.
        /// </summary>
        private void OnConnect()
        {
            if (_isConnecting)
                return;
            _isConnecting = true;
            if (_isConnected)
            {
                firmwareUpdateService.CloseDevice();
                IsConnected = false;
                sendMessage(localizationService.GetString("DeviceDisconnected"), Colors.Black);
                _isConnecting = false;
            }
            else
            {
                if (SelectedDevice != null && SelectedDevice != "")
                {
                    sendMessage(localizationService.GetString("Connecting"), Colors.Black);
                    Task.Factory.StartNew(() =>
                    {
                        // IsConnected's setter updates _isConnected, so the check below sees the
                        // result of OpenDevice.
                        IsConnected = firmwareUpdateService.OpenDevice(SelectedDevice);
                        if (_isConnected)
                        {
                            sendMessage(localizationService.GetString("DeviceConnected"), Colors.Black);
                            pageMoveNext();
                        }
                        else
                        {
                            sendMessage(localizationService.GetString("ConnectionFailed"), Colors.Red);
                        }
                        _isConnecting = false;
                    });
                }
            }
        }

        /// <summary>
        /// The Updating line is written even when this call only cancels a running update.
        /// </summary>
        private void OnUpdate()
        {
            sendMessage(localizationService.GetString("Updating"), Colors.Black);

            // A call during an update acts as cancel: the token is signalled and the running task
            // is left to stop on it.
            if (_isUpdating)
            {
                _cts.Cancel();
                return;
            }
            IsUpdateEnabled = false;
            IsUpdating = true;
            // The token is passed both as the task's state, which the body reads for the service
            // calls, and as the task's cancellation token. A false result from the service becomes
            // an exception, so the task faults and the OnlyOnFaulted continuation reports it.
            Task task = Task.Factory.StartNew((x) =>
            {
                CancellationToken token = (CancellationToken)x;
                if (_firmwareUpdateMode == FirmwareUpdateMode.NotInBootLoader)
                {

                    if (!firmwareUpdateService.UpdateWithHeader(token))
                        throw new Exception();
                }
                else if (!firmwareUpdateService.UpdateWithoutHeader(token))
                    throw new Exception();
            }, _cts.Token);

            // A task that completes or faults runs one of the two continuations. Both leave
            // IsUpdateEnabled false, so the update stays disabled after the attempt.
            task.ContinueWith((t) =>
            {
                sendMessage(localizationService.GetString("UpdateCompleted"), Colors.Black);
                IsUpdating = false;
                IsUpdateEnabled = false;
            }
            , TaskContinuationOptions.OnlyOnRanToCompletion);

            task.ContinueWith((t) =>
            {
                // A fault after Cancel was requested is reported as canceled; any other fault is
                // reported as a failure.
                if (_cts.Token.IsCancellationRequested)
                {
                    sendMessage(localizationService.GetString("UpdateCanceled"), Colors.Red);
                }
                else
                {
                    sendMessage(localizationService.GetString("UpdateFailed"), Colors.Red);
                }
                IsUpdating = false;
                IsUpdateEnabled = false;
            }
            , TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// In development mode, where DevelopmentMode equals the string "true", the dialog offers
        /// .hex and .zip; otherwise it offers only .zip. The wizard advances only when the chosen
        /// file passes loadHexFile.
        /// </summary>
        private void OnSelectHexFile()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            if (ThorlabsProduct.DevelopmentMode == "true")
            {
                dialog.Filter = "HEX文件|*.hex|ZIP文件|*.zip";
            }
            else
            {
                dialog.Filter = "ZIP文件|*.zip";
            }
            // ShowDialog returns a nullable bool; Value is true only when the user confirmed a
            // file.
            if (dialog.ShowDialog().Value)
            {
                HexFileText = dialog.FileName;
                if (loadHexFile())
                {
                    pageMoveNext();
                }
            }
        }

        /// <summary>
        /// The extension tested is that of _hexFileText, compared case-insensitively; other
        /// extensions return null. For a zip, the entry read is the archive's own base name with
        /// .hex, e.g. firmware_2.1.zip yields firmware_2.1.hex.
        /// </summary>
        private StreamReader getHexStreamReader(string hexFile)
        {
            if (Path.GetExtension(_hexFileText).ToUpper() == ".ZIP")
            {
                using (var zipstream = ZipArchive.OpenOnFile(hexFile, FileMode.Open, FileAccess.Read, FileShare.Read, false))
                {
                    ZipArchive.ZipFileInfo zipfileinfo = zipstream.GetFile(Path.GetFileNameWithoutExtension(hexFile) + ".hex");
                    if (zipfileinfo.FolderFlag)
                    {
                        return null;
                    }
                    // The entry is copied into memory because the archive is closed when the using
                    // block ends. Position is reset so the reader starts at the first byte.
                    MemoryStream ms = new MemoryStream();
                    using (Stream entryStream = zipfileinfo.GetStream(FileMode.Open, FileAccess.Read))
                    {
                        entryStream.CopyTo(ms);
                    }
                    ms.Position = 0;
                    return new StreamReader(ms);
                }
            }
            else if(Path.GetExtension(_hexFileText).ToUpper() == ".HEX")
            {
                return new StreamReader(_hexFileText);
            }
            return null;
        }

        /// <summary>
        /// Returns true when the extension is not accepted. Development mode accepts .zip and .hex;
        /// otherwise only .zip is accepted. For example, image.HEX outside development mode gives
        /// ".HEX" != ".ZIP", so the result is true and loadHexFile reports WrongHex.
        /// </summary>
        private bool checkFile(string hexFile)
        {
            if (ThorlabsProduct.DevelopmentMode == "true")
            {
                if (Path.GetExtension(_hexFileText).ToUpper() != ".ZIP" && Path.GetExtension(_hexFileText).ToUpper() != ".HEX")
                {
                    return true;
                }
                else
                    return false;
            }
            else
            {
                if (Path.GetExtension(_hexFileText).ToUpper() != ".ZIP")
                {
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Checks run in this order: empty path, missing file, unaccepted extension, unreadable
        /// archive, unparsable image, missing device description, VID/PID mismatch, then version. A
        /// true result lets OnSelectHexFile advance the wizard.
        /// </summary>
        private bool loadHexFile()
        {
            if (_hexFileText == "")
            {
                sendMessage(localizationService.GetString("SelectHex"), Colors.Red);
            }
            else if (!File.Exists(_hexFileText))
            {
                sendMessage(localizationService.GetString("HexNotFound"), Colors.Red);
            }
            else if (checkFile(_hexFileText))
            {
                sendMessage(localizationService.GetString("WrongHex"),Colors.Red);
            }
            else
            {
                StreamReader hexStream;
                try
                {
                   hexStream = getHexStreamReader(_hexFileText);
                }
                catch
                {
                    sendMessage(localizationService.GetString("WrongHex"), Colors.Red);
                    return false;
                }
                // A null reader from getHexStreamReader is allowed by using and is passed to
                // LoadHex as is.
                using (hexStream)
                {
                    _hexDSC = firmwareUpdateService.LoadHex(hexStream);
                }
                if (_hexDSC == null)
                {
                    sendMessage(localizationService.GetString("LoadHexFailed"), Colors.Red);
                    return false;
                }
                if (_firmwareUpdateMode == FirmwareUpdateMode.InBootLoader)
                {
                    _deviceDSC = firmwareUpdateService.GetDSCInBootLoader();
                }
                if (_deviceDSC == null)
                {
                    sendMessage(localizationService.GetString("GetDeviceInfoFailed"), Colors.Red);
                    return false;
                }
                // VID and PID are compared case-insensitively. A mismatch is always reported, but
                // development mode still returns true so the wizard can go on.
                if (_hexDSC.VID.ToUpper() != _deviceDSC.VID.ToUpper() || _hexDSC.PID.ToUpper() != _deviceDSC.PID.ToUpper())
                {
                    sendMessage(localizationService.GetString("DiffPIDVID"), Colors.Red);
                    if (ThorlabsProduct.DevelopmentMode == "true")
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    // CompareVersion is true only when the image is strictly newer. An equal or
                    // older image is warned about yet still accepted: image 1.2 on device 1.2
                    // gives false, so LowerFirmwareVersion is shown and true is returned.
                    if (!CompareVersion(_hexDSC.VER, _deviceDSC.VER))
                    {
                        sendMessage(string.Format(localizationService.GetString("LowerFirmwareVersion"), _hexDSC.VER, _deviceDSC.VER), Colors.Red);
                        return true;
                    }

                    sendMessage(string.Format(localizationService.GetString("LoadHexCompleted"), _hexDSC.VER, _deviceDSC.VER), Colors.Black);

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Invoke blocks until the UI thread has added the line, so worker tasks can call this and
        /// their messages keep their order. Each message becomes its own colored paragraph, and the
        /// box scrolls to show it.
        /// </summary>
        private void sendMessage(String str, Color color)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                Paragraph paragraph = new Paragraph(new Run(str)
                {
                    Foreground = new SolidColorBrush(color),
                });
                _messageDocument.Blocks.Add(paragraph);
                _messageRichTextBox.ScrollToEnd();
            });
        }
        /// <summary>
        /// Outside the bootloader the pages run 2, then 1, then 3 (load hex, connect, confirm). In
        /// bootloader mode they run 1, then 2, then 3. From step 3 or any other value nothing
        /// changes.
        /// </summary>
        private void pageMoveNext()
        {
            if (_firmwareUpdateStep == 1)
            {
                FirmwareUpdateStep = _firmwareUpdateMode == FirmwareUpdateMode.NotInBootLoader ? 3 : 2;
            }
            else if (_firmwareUpdateStep == 2)
            {
                FirmwareUpdateStep = _firmwareUpdateMode == FirmwareUpdateMode.NotInBootLoader ? 1 : 3;
            }
        }

        /// <summary>
        /// GetPorts returns a flat list of name and description pairs: even indexes hold port names
        /// and odd indexes their descriptions. Only ports whose description contains either tested
        /// string are kept, so the pairs (COM3, matching text) and (COM4, other text) yield just
        /// COM3. SelectedDevice becomes the first match, or null when none match.
        /// </summary>
        private void RefreshPort()
        {
            Devices.Clear();
            List<string> portlist = firmwareUpdateService.GetPorts();
            if (portlist != null && portlist.Count > 1)
            {
                for (int i = 0; i < portlist.Count; i = i + 2)
                {
                    if (portlist[i + 1].Contains("Kurios") || portlist[i + 1].Contains("KURIOS"))
                    {
                        Devices.Add(portlist[i]);
                    }
                }
            }
            SelectedDevice = Devices.FirstOrDefault();

        }

        /// <summary>
        /// True only when version1 is strictly greater. Dot-separated parts are compared
        /// numerically over the shorter length, and the first difference decides; a non-numeric
        /// part gives false. For 1.10 against 1.9, 10 &gt; 9, so the result is true. If the shared
        /// parts are equal, the one with more parts wins, so 1.2.0 against 1.2 is true and 1.2
        /// against 1.2 is false.
        /// </summary>
        private bool CompareVersion(string version1, string version2)
        {
            string[] version1num = version1.Split('.');
            string[] version2num = version2.Split('.');
            int length = version1num.Length < version2num.Length ? version1num.Length : version2num.Length;
            for (int i = 0; i < length; i++)
            {
                int v1 = 0, v2 = 0;
                if (!int.TryParse(version1num[i], out v1))
                    return false;
                if (!int.TryParse(version2num[i], out v2))
                    return false;
                if (v1 > v2)
                    return true;
                else if (v1 < v2)
                    return false;
            }
            if (version1num.Length > version2num.Length)
                return true;
            else
                return false;
        }
    }
}
