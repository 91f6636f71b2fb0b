/*
 * Binds a laser controller's LD output and temperature set points, readings and status to the main
 * window, writes user changes back to the device as whole control reports, and runs an editable
 * step sequence. Readings arrive from a 100 ms timer that pulls cached converted values, and from
 * messenger requests handled in GetDeviceValue. A sequence runs on a background task. The task
 * stops the pooling service, invokes each step with publish as its callback and the run's
 * cancellation token, and restarts pooling in its continuations. Initialize runs on connect and
 * after settings changes to reset ranges, chart time and polling.
 */
namespace Thorlabs.WPF.S4FC.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Timers;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using Microsoft.Practices.ServiceLocation;
    using Microsoft.Practices.Unity;
    using Microsoft.Win32;
    using Thorlabs.WPF.S4FC.Common;
    using Thorlabs.WPF.S4FC.Control;
    using Thorlabs.WPF.S4FC.DataServices;
    using Thorlabs.WPF.S4FC.Model;
    using Thorlabs.WPF.S4FC.MessengerArgs;
    using Thorlabs.WPF.S4FC.View;
    using Thorlabs.WPF.SharedLibrary;
    using Thorlabs.WPF.SharedLibrary.Common;
    using Thorlabs.WPF.SharedLibrary.DataServices;
    using Thorlabs.WPF.SharedLibrary.Localization;
    using Thorlabs.WPF.SharedLibrary.Logger;
    using Thorlabs.WPF.SharedLibrary.MessengerArgs;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using GalaSoft.MvvmLight.Threading;
    using Thorlabs.WPF.SharedLibrary.PoolingService;

    /// <summary>
    /// ViewModel of MainWindow
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        #region fields
        private AutoResetEvent _autoResetEve = new AutoResetEvent(false);

        /// <summary>
        /// Counts the steps started in the current run across all cycles and is reset to zero at
        /// each start. publish adds it to _countOfImmediately to find the prediction point to
        /// revise.
        /// </summary>
        private int currentIndex;

        /// <summary>
        /// Stopped while a sequence runs or while Initialize resets the device, and started again
        /// afterwards. UpdateValue stops the timer whenever this service is not pooling.
        /// </summary>
        private HIDPoolingService poolingService;

        private IMessenger messenger;

        /// <summary>
        /// A new source is made for each run. The Start toggle, a disconnect and a platform
        /// sequence message cancel it, each only while a run is active.
        /// </summary>
        private CancellationTokenSource _cts;

        /// <summary>
        /// While true, UpdateFromControlsData refreshes status only and leaves the lock and target
        /// fields as they are. IsLock's setter and Initialize set it; GetDeviceValue clears it at
        /// the start of every device read.
        /// </summary>
        private bool pauseUpdateControlPanel;

        /// <summary>
        /// The chart
        /// </summary>
        public LineChart LineChart;

        /// <summary>
        /// Holds publish, which is handed to every Step.Invoke. An argument of true revises the
        /// prediction curve; false reads the device and fails on a device error.
        /// </summary>
        private Action<bool> publishAction;

        private S4FCDataService dataService;

        /// <summary>
        /// Resolves status message keys, including exception messages used as keys by the sequence
        /// fault handler.
        /// </summary>
        private ILocalizationService localizationService;

        /// <summary>
        /// The actual current.
        /// </summary>
        private double _actualCurrent;

        /// <summary>
        /// The actual power.
        /// </summary>
        private double _actualPower;

        /// <summary>
        /// The target current.
        /// </summary>
        private double _targetCurrent;

        /// <summary>
        /// The target power.
        /// </summary>
        private double _targetPower;

        /// <summary>
        /// The target temperature.
        /// </summary>
        private double _targetTemperature;

        /// <summary>
        /// The actual temperature.
        /// </summary>
        private double _actualTemperature;

        /// <summary>
        /// Check is it lock.
        /// </summary>
        private bool _isLock;

        /// <summary>
        /// Check is it stable.
        /// </summary>
        private bool _isStable;

        /// <summary>
        /// Check device is enabled.
        /// </summary>
        private bool _isDeviceEnabled;

        /// <summary>
        /// The global stopwatch.
        /// </summary>
        private Stopwatch _globalSW;

        /// <summary>
        /// The message show in mesasge area.
        /// </summary>
        private string _statusMessage;

        /// <summary>
        /// Steps copied or cut from the sequence.
        /// </summary>
        private List<Step> copyItems;

        /// <summary>
        /// Count of immediate LD output steps run in the current sequence.
        /// </summary>
        private int _countOfImmediately;

        /// <summary>
        /// Whether automatic zoom the chart.
        /// </summary>
        private bool _isAutoScale = true;
        #endregion

        #region properties 
        /// <summary>
        /// The temperature range on the UI.
        /// </summary>
        public Range<double> TemperatureRange
        {
            // The static spec values behind these ranges are replaced by OnChangeRanges, which
            // raises change notifications for TemperatureRange and LDOutputRange only.
            get
            {
                return S4FCSpecs.TemperatureRange;
            }
        }

        /// <summary>
        /// The max power range on the UI.
        /// </summary>
        public Range<double> PowerRange
        {
            get
            {
                return S4FCSpecs.PowerRange;
            }
        }

        /// <summary>
        /// The max current range on the UI.
        /// </summary>
        public Range<double> CurrentRange
        {
            get
            {
                return S4FCSpecs.CurrentRange;
            }
        }

        /// <summary>
        /// Gets the range according to whether power or current is selected to adjust.
        /// </summary>
        public Range<double> LDOutputRange
        {
            get
            {
                // Example: with current adjust selected this is CurrentRange, 0 to 200 before
                // device ranges load; otherwise it is PowerRange, 0 to 50.
                return this.AdjustCurrent ? this.CurrentRange : this.PowerRange;
            }
        }

        /// <summary>
        /// When the device starts working,status messages are sent to the message queue,
        /// And whenever the message queue changes, this changes
        /// </summary>
        public string StatusMessage
        {
            get
            {
                return _statusMessage;
            }
            set
            {
                // Identical text raises no notification, so posting the same status twice in a row
                // leaves the display as it is.
                if (value == _statusMessage)
                {
                    return;
                }

                _statusMessage = value;
                RaisePropertyChanged("StatusMessage");
            }
        }

        /// <summary>
        /// User Current/Power Adjust Mode.
        /// True: Current;
        /// False: Power
        /// </summary>
        public bool AdjustCurrent
        {
            get
            {
                // Follows the device's AdjustCurrent flag as copied by OnChangeRanges.
                // TargetLDOutput, ActualLDOutput and LDOutputRange all switch on it.
                return S4FCSpecs.AdjustCurrentNotMW;
            }
        }

      
        /// <summary>
        /// The property is used to determine whether or not device is already on FacePlate
        /// </summary>
        private bool _isConnected;

        public bool IsConnected
        {
            get
            {
                return _isConnected;
            }

            set
            {
                // Set from DeviceConnectedArgs. UpdateValue checks it on every tick and stops the
                // timer when it is false.
                if (_isConnected == value)
                {
                    return;
                }

                _isConnected = value;
                RaisePropertyChanged("IsConnected");
            }
        }

        /// <summary>
        /// Cycle value,default true,Once the Cycle is finished, Cycle_Count will increment.
        /// </summary>
        private bool _isCycle = true;
        public bool IsCycle
        {
            get
            {
                return _isCycle;
            }

            set
            {
                // When false, the run loop in OnStart repeats the whole sequence until it is
                // cancelled or a step throws. When true, it stops after Cycles passes.
                if (value == _isCycle)
                {
                    return;
                }

                _isCycle = value;
                RaisePropertyChanged("IsCycle");
            }
        }

        /// <summary>
        /// Cycle count number,default 2
        /// </summary>
        private int _cycles = 2;
        public int Cycles
        {
            get
            {
                return _cycles;
            }

            set
            {
                // Checked with >= after each full pass, and only when IsCycle is true. So 0 or 1
                // both give a single pass, and 2 gives two.
                if (value == _cycles)
                {
                    return;
                }

                _cycles = value;
                RaisePropertyChanged("Cycles");
            }
        }

        /// <summary>
        /// The target value of LD Output, multiple properties depending on current or power to adjust.
        /// </summary>
        public double TargetLDOutput
        {
            get
            {
                return this.AdjustCurrent ? _targetCurrent : _targetPower;
            }

            set
            {
                // Clamps to the active range, then rounds to two places before comparing with the
                // stored target. Example: with CurrentRange 0 to 200, 250 becomes 200 and 12.346
                // becomes 12.35. If the result equals the stored target, nothing is sent to the
                // device.
                if (this.AdjustCurrent)
                {
                    if (value > CurrentRange.Max)
                    {
                        value = CurrentRange.Max;
                    }
                    else if (value < CurrentRange.Min)
                    {
                        value = CurrentRange.Min;
                    }

                    if (Math.Round(value, 2) == _targetCurrent)
                    {
                        return;
                    }

                    _targetCurrent = Math.Round(value, 2);
                }
                else
                {
                    if (value > PowerRange.Max)
                    {
                        value = PowerRange.Max;
                    }
                    else if (value < PowerRange.Min)
                    {
                        value = PowerRange.Min;
                    }

                    if (Math.Round(value, 2) == _targetPower)
                    {
                        return;
                    }

                    _targetPower = Math.Round(value, 2);
                }

                // Edits a clone rather than the cached ControlsData, so only LD_Output_SetPoint
                // changes in the report sent. The value is read back through the getter, so the
                // newly rounded target is what goes out as a float.
                Controls_Data data = dataService.ControlsData.Clone();
                data.LD_Output_SetPoint = (float)this.TargetLDOutput;
                dataService.SetReport(data);
                RaisePropertyChanged("TargetLDOutput");
            }
        }

        /// <summary>
        /// The TEC Temperature value property to receive or set the Target Temperature value
        /// </summary>
        public double TargetTemperature
        {
            get
            {
                return _targetTemperature;
            }

            set
            {
                // The equality check uses the rounded input before clamping, and clamped values
                // are stored as the range bound. Example: with a range of 20 to 30, 35 stores 30
                // and sends a report, while 24.996 stores 25.
                if (Math.Round(value, 2) == _targetTemperature)
                {
                    return;
                }

                if (value > TemperatureRange.Max)
                {
                    _targetTemperature = TemperatureRange.Max;
                }
                else if (value < TemperatureRange.Min)
                {
                    _targetTemperature = TemperatureRange.Min;
                }
                else
                {
                    _targetTemperature = Math.Round(value, 2);
                }

                // Sends the full control report with only TEC_SetTemp replaced by the new target.
                Controls_Data data = dataService.ControlsData.Clone();
                data.TEC_SetTemp = (float)_targetTemperature;
                dataService.SetReport(data);
                RaisePropertyChanged("TargetTemperature");
            }
        }

        /// <summary>
        /// The property for receiving or setting laser actual value
        /// </summary>
        public double ActualLDOutput
        {
            get
            {
                return this.AdjustCurrent ? _actualCurrent : _actualPower;
            }

            set
            {
                // Stores only the field for the active adjust mode. UpdateFromConvertedValue
                // writes both fields directly instead, so the chart receives current and power
                // together.
                if (this.AdjustCurrent)
                {
                    if (value == _actualCurrent)
                    {
                        return;
                    }

                    _actualCurrent = value;
                }
                else
                {
                    if (value == _actualPower)
                    {
                        return;
                    }

                    _actualPower = value;
                }

                RaisePropertyChanged("ActualLDOutput");
            }
        }

        /// <summary>
        /// Used to receive the actual temperature value
        /// </summary>
        public double ActualTemperature
        {
            get
            {
                return _actualTemperature;
            }

            set
            {
                if (value == _actualTemperature)
                {
                    return;
                }

                _actualTemperature = value;
                RaisePropertyChanged("ActualTemperature");
            }
        }

        /// <summary>
        /// The property to check is the device is already on
        /// </summary>
        public bool IsDeviceEnabled
        {
            get
            {
                return _isDeviceEnabled;
            }

            set
              {
                if (value == _isDeviceEnabled)
                {
                    return;
                }

                // UpdateFromControlsData calls this setter on every control update. Only an actual
                // change posts the localized enabled or disabled status message.
                _isDeviceEnabled = value;
                RaisePropertyChanged("IsDeviceEnabled");
                messenger.Send(new StatusMessageArgs(localizationService.GetString(_isDeviceEnabled ? "LaserEnabled" : "LaserDisabled")));
            }
        }

        /// <summary>
        /// Used to check is the software interface is lock or not
        /// </summary>
        public bool IsLock
        {
            get
            {
                return _isLock;
            }

            set
            {
                if (value == _isLock)
                {
                    return;
                }

                _isLock = value;
                this.pauseUpdateControlPanel = true; // pause auto update control panel region
                // The whole control report is resent with only IsLocked changed. While the device
                // reports a lock, publish throws LaserDisabled, which ends a running sequence.
                Controls_Data data = dataService.ControlsData.Clone();
                data.IsLocked = _isLock;
                dataService.SetReport(data);
                RaisePropertyChanged("IsLock");
                messenger.Send(new StatusMessageArgs(localizationService.GetString(_isLock ? "Lock" : "UnLock")));
            }
        }

        /// <summary>
        /// Determine whether the temperature is stable or not
        /// </summary>
        public bool IsStable
        {
            get
            {
                return _isStable;
            }

            set
            {
                if (value == _isStable)
                {
                    return;
                }

                // Mirrors IsTempGood from each reading report through UpdateFromReadingData.
                _isStable = value;
                RaisePropertyChanged("IsStable");
            }
        }

        /// <summary>
        /// 业务逻辑上所需的一些参数
        /// </summary>
        private MyObservableCollection<Step> _sequence = new MyObservableCollection<Step>();
        /// <summary>
        /// Every add, insert, remove or clear on the collection renumbers Ids through RefreshID,
        /// which is hooked up in the constructor.
        /// </summary>
        public MyObservableCollection<Step> Sequence
        {
            get
            {
                return _sequence;
            }

            set
            {
                if (value == _sequence)
                {
                    return;
                }

                _sequence = value;
                RaisePropertyChanged("Sequence");
            }
        }

        /// <summary>
        /// --- 选中的部分 ---
        /// </summary>
        private int _selectedIndex;
        /// <summary>
        /// A value of -1 means no selection, so insert and paste append at the end. OnStart also
        /// sets this from the background task to mark the step being run.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }

            set
            {
                if (value == _selectedIndex)
                {
                    return;
                }

                _selectedIndex = value;
                RaisePropertyChanged("SelectedIndex");
            }
        }

        /// <summary>
        /// Whether the staircase is running or not
        /// </summary>
        private bool _isRunning;
        /// <summary>
        /// Makes StartCommand a toggle. It is true while the sequence task runs and is reset by
        /// either continuation.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                return _isRunning;
            }

            set
            {
                if (_isRunning == value)
                {
                    return;
                }

                _isRunning = value;
                RaisePropertyChanged("IsRunning");
            }
        }

        /// <summary>
        /// Check whether the data grid table is show or not
        /// </summary>
        private bool _isShowDataGrid = true;
        public bool IsShowDataGrid
        {
            get
            {
                return _isShowDataGrid;
            }

            set
            {
                if (_isShowDataGrid == value)
                {
                    return;
                }

                _isShowDataGrid = value;
                RaisePropertyChanged("IsShowDataGrid");
            }
        }

        /// <summary>
        /// Whether the sub page is disabled or not,when it is disabled, main page parameter setting will disabled. 
        /// </summary>
        private bool _isSettingEnabled = true;
        /// <summary>
        /// Cleared while the modal sequence setting window is open, and restored in that window's
        /// Closed handler.
        /// </summary>
        public bool IsSettingEnabled
        {
            get
            {
                return _isSettingEnabled;
            }

            set
            {
                if (_isSettingEnabled == value)
                {
                    return;
                }

                _isSettingEnabled = value;
                RaisePropertyChanged("IsSettingEnabled");
            }
        }

        /// <summary>
        /// Whether the setting page is seperated from main page or not. When the setting page is seperated, the value is true.
        /// </summary>
        public bool IsStandAlone { get; set; }

        /// <summary>
        /// Used to check whether the prediction current data should be added or not
        /// </summary>
        private bool _predictionCBEnable;
        /// <summary>
        /// Raises a notification on every set, even for the same value. OnStart sets it true once
        /// prediction data is drawn; Initialize sets it false.
        /// </summary>
        public bool PredictionCBEnable
        {
            get
            {
                return _predictionCBEnable;
            }

            set
            {
                _predictionCBEnable = value;
                RaisePropertyChanged("PredictionCBEnable");
            }
        }

        /// <summary>
        /// Whether automatic zoom of the chart. True: auto zoom, false is not.
        /// </summary>
        public bool IsAutoScale
        {
            get
            {
                return this._isAutoScale;
            }

            // Pushes the flag to LineChart as well. UpdateFromConvertedValue reads the backing
            // field to decide whether to zoom after each new point.
            set
            {
                if (value == this._isAutoScale)
                {
                    return;
                }

                this._isAutoScale = value;
                this.LineChart.IsAutoScale = value;
                RaisePropertyChanged("IsAutoScale");
            }
        }

        /// <summary>
        /// The major driver for receiving states behind the scenes
        /// </summary>
        private System.Timers.Timer _updateValueTimer;

        /// <summary>
        /// The property for getting device status.
        /// Whenever the status changes, UI will be refreshed and controlled by trigger.
        /// </summary>
        private DeviceStatus _deviceStatus;
        /// <summary>
        /// Set by two updaters with different priority. Reading data picks Enabling whenever
        /// LDCountDown is above zero; control data picks Enabled whenever the laser flag is set.
        /// While both conditions hold, the last update wins.
        /// </summary>
        public DeviceStatus DeviceStatus
        {
            get
            {
                return _deviceStatus;
            }

            set
            {
                if (value == _deviceStatus)
                {
                    return;
                }

                _deviceStatus = value;
                RaisePropertyChanged("DeviceStatus");
            }
        }
        #endregion

        #region commands

        /// <summary>
        /// Start or stop the sequence.
        /// </summary>
        public ICommand StartCommand { get; private set; }

        /// <summary>
        /// Open sequence setting window.
        /// </summary>
        public ICommand SequenceSettingCommand { get; private set; }

        /// <summary>
        /// Adds a new step after currently selected step.
        /// </summary>
        public ICommand DataGridInsertCommand { get; private set; }

        /// <summary>
        /// Deletes selected steps from sequence.
        /// </summary>
        public ICommand DataGridDeleteCommand { get; private set; }


        /// <summary>
        /// Deletes all steps from sequence.
        /// </summary>
        public ICommand DataGridDeleteAllCommand { get; private set; }

        /// <summary>
        /// Cuts selected steps from sequence.
        /// </summary>
        public ICommand DataGridCutItemsCommand { get; private set; }

        /// <summary>
        /// Copies selected steps from sequence.
        /// </summary>
        public ICommand DataGridCopyItemsCommand { get; private set; }

        /// <summary>
        /// Inserts copied steps after currently selected step.
        /// </summary>
        public ICommand DataGridPasteItemsCommand { get; private set; }

        /// <summary>
        /// Saves sequence in a electronic table.
        /// </summary>
        public ICommand DataGridExportCommand { get; private set; }

        /// <summary>
        /// Loads sequence from a electronic table.
        /// </summary>
        public ICommand DataGridImportCommand { get; private set; }

        /// <summary>
        /// Saves chart as a picture on the PC's file system.
        /// </summary>
        public ICommand SaveImageCommand { get; private set; }

        /// <summary>
        /// Clears the Chart.
        /// </summary>
        public ICommand ClearhChartCommand { get; private set; }

        /// <summary>
        /// Turn on/off chart auto zoom.
        /// </summary>
        public ICommand AutoScaleCommand { get; private set; }

        /// <summary>
        /// Apply laser output setting to device.
        /// </summary>
        public ICommand SetLDOutputCommand { get; private set; }

        /// <summary>
        /// Apply temperature setting to device.
        /// </summary>
        public ICommand SetTemperatureCommand { get; private set; }
        #endregion

        #region constructor
        /// <summary>
        /// Initialize a new instance of MainWindowViewModel class
        /// </summary>
        /// <param name="localServiceLocator">Unity: is a lightweight, extensible dependency injection container with support for constructor, property, and method call injection.</param>
        public MainViewModel(UnityServiceLocator localServiceLocator, LineChart lineChart)
        {
            // Default ranges used until OnChangeRanges loads the device's values during
            // Initialize. These are static, so every instance shares them.
            S4FCSpecs.TemperatureRange = new Range<double>(20, 30);
            S4FCSpecs.MaxCurrent = 200;
            S4FCSpecs.CurrentRange = new Range<double>(0, 200);
            S4FCSpecs.PowerRange = new Range<double>(0, 50);
            S4FCSpecs.MinTemperatureStableTime = 1000;
            // Both services are cast with as, so a registration of a different type yields null
            // here and fails at its first use.
            dataService = localServiceLocator.GetInstance<DataService>() as S4FCDataService;
            poolingService = localServiceLocator.GetInstance<IPoolingService>() as HIDPoolingService;
            this.localizationService = ServiceLocator.Current.GetInstance<ILocalizationService>();
            this.localizationService.LanguageChanged += new LanguageChangedHandler(this.LocalizationService_LanguageChanged);
            messenger = localServiceLocator.GetInstance<IMessenger>();
            // MvvmLight delivers each Send synchronously on the sending thread, so these handlers
            // can run off the UI thread. The status and language handlers invoke on the UI
            // dispatcher before touching StatusMessage.
            messenger.Register<GetDeviceValueArgs>(this, GetDeviceValue);
            messenger.Register<DeviceConnectedArgs>(this, ApplyIsConnected);
            messenger.Register<ApplySettingsArgs>(this, ApplySettings);
            messenger.Register<StatusMessageArgs>(this, OnStatusMessageReceived);
            messenger.Register<PlatformSequenceArgs>(this, OnPlatformSequence);
            messenger.Register<ChangeRangesArgs>(this, OnChangeRanges);

            //相关属性和命令
            StartCommand = new RelayCommand(OnStart);
            SequenceSettingCommand = new RelayCommand(OnSequenceSetting);
            DataGridInsertCommand = new RelayCommand(DataGridInsert);
            // Delete, cut and copy receive the grid's selected items as ICollection<object>. The
            // two value commands receive a double.
            DataGridDeleteCommand = new RelayCommand<ICollection<object>>(DataGridDelete);
            DataGridDeleteAllCommand = new RelayCommand(DataGridDeleteAll);
            DataGridCutItemsCommand = new RelayCommand<ICollection<object>>(DataGridCutItems);
            DataGridCopyItemsCommand = new RelayCommand<ICollection<object>>(DataGridCopyItems);
            DataGridPasteItemsCommand = new RelayCommand(DataGridPasteItems);
            DataGridExportCommand = new RelayCommand(DataGridExport);
            DataGridImportCommand = new RelayCommand(DataGridImport);
            SaveImageCommand = new RelayCommand(OnSaveImage);
            ClearhChartCommand = new RelayCommand(OnClearChart);
            AutoScaleCommand = new RelayCommand(OnAutoScale);
            this.SetLDOutputCommand = new RelayCommand<double>(this.SetLDOutput);
            this.SetTemperatureCommand = new RelayCommand<double>(this.SetTemperature);

            this.LineChart = lineChart;

            // Ids are renumbered after every collection change, including the ones made by import,
            // paste and delete.
            _sequence.CollectionChanged += _sequence_CollectionChanged;
            copyItems = new List<Step>();
            publishAction = publish;
            _globalSW = new Stopwatch();
            // Converted values are polled every 100 ms on a thread pool thread, since no
            // SynchronizingObject is set. The timer only starts in Initialize or GetDeviceValue.
            _updateValueTimer = new System.Timers.Timer(100);
            _updateValueTimer.Elapsed += UpdateValue;
            // Loads the configured step interval into the specs before any sequence can run.
            InitInverval();
        }
        #endregion

        #region event handlers
        /// <summary>
        /// Rebuilds the static ranges from the calibration report and the current controls. Current
        /// runs from the threshold current in MW adjust mode, or from 0 otherwise, up to the user
        /// limit, or to Max_Current when the limit is 0. Example: threshold 30, limit 150 and MW
        /// mode give 30 to 150; limit 0 without MW mode gives 0 to Max_Current.
        /// </summary>
        private void OnChangeRanges(ChangeRangesArgs obj)
        {
            System_Calibration_Specs_Data specsData = dataService.GetReport<System_Calibration_Specs_Data>((byte)SubReport.System_Calibration_Specs);
            Controls_Data controlsData = dataService.GetControlsData();

            float userCurrentLimit = controlsData.User_Current_Limit;     
            
            S4FCSpecs.CurrentThreshold = specsData.Threshold_Current;
            S4FCSpecs.PowerThreshold = specsData.Threshold_Output_mW;
            S4FCSpecs.TemperatureRange = new Range<double>(20, 30); // consistche with PM4C
            S4FCSpecs.MaxCurrent = specsData.Max_Current;
            S4FCSpecs.MaxPower = specsData.Max_Output_mW;
            S4FCSpecs.CurrentRange = new Range<double>(controlsData.MWAdjustMode ? S4FCSpecs.CurrentThreshold : 0d,
                (double)(userCurrentLimit == 0 ? specsData.Max_Current : userCurrentLimit));
            // The power maximum converts the user limit to power, rounds to two places, caps it at
            // Max_Output_mW and never lets it fall below the threshold power. Example: a limit
            // whose power is under Threshold_Output_mW gives a range ending at the threshold; a
            // limit of 0 uses Max_Output_mW directly.
            double UserValue = Math.Min(Math.Round(specsData.ConvertCurrentToPower(userCurrentLimit), 2), (double)specsData.Max_Output_mW);
            S4FCSpecs.PowerRange = new Range<double>(controlsData.MWAdjustMode ? S4FCSpecs.PowerThreshold : 0d,
                userCurrentLimit == 0 ? (double)specsData.Max_Output_mW : Math.Max(UserValue,specsData.Threshold_Output_mW));
            S4FCSpecs.AdjustCurrentNotMW = controlsData.AdjustCurrent;
            // Assigning the target to itself runs the setter again, clamping it into the new range
            // and sending a new set point if clamping changed it. AdjustCurrent was just updated,
            // so this acts on the newly active mode's field.
            TargetLDOutput = TargetLDOutput;
            RaisePropertyChanged("LDOutputRange");
            RaisePropertyChanged("AdjustCurrent");
            RaisePropertyChanged("TemperatureRange");

            // Each step's TargetValue is set to itself so that its setter runs again under the new
            // ranges.
            foreach (Step step in Sequence)
            {
                step.TargetValue = step.TargetValue;
            }
        }

        /// <summary>
        /// Timer callback. If pooling has stopped or the device is disconnected, the timer stops
        /// itself until Initialize or GetDeviceValue starts it again; otherwise the display is
        /// updated.
        /// </summary>
        private void UpdateValue(object sender, ElapsedEventArgs e)
        {
            // double check
            if (!this.poolingService.IsPooling || !this.IsConnected)
            {
                this._updateValueTimer.Stop();
                return;
            }

            // Uses the cached ConvertedValuesData rather than a new device read, so every tick
            // adds a chart point even when the values have not changed.
            this.UpdateFromConvertedValue(this.dataService.ConvertedValuesData);
        }

        private void LocalizationService_LanguageChanged(object sender, EventArgs e)
        {
            // Sets the status text through the UI dispatcher and blocks until that is done.
            DispatcherHelper.UIDispatcher.Invoke(() =>
            {
                this.StatusMessage = localizationService.GetString("LanguageChanged");
            });
        }

        private void _sequence_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RefreshID();
        }
        #endregion

        #region command handlers
        /// <summary>
        /// Goes through the property setter, so clamping, rounding and the device write all apply.
        /// </summary>
        private void SetLDOutput(double ldOutput)
        {
            this.TargetLDOutput = ldOutput;
        }

        private void SetTemperature(double temperature)
        {
            this.TargetTemperature = temperature;
        }

        /// <summary>
        /// Acts as a toggle. While a run is active it only cancels the token, and the fault
        /// continuation does the cleanup. An empty sequence does nothing.
        /// </summary>
        private void OnStart()
        {
            if (IsRunning)
            {
                _cts.Cancel();
                return;
            }

            if (_sequence.Count <= 0)
            {
                return;
            }

            messenger.Send(new StatusMessageArgs(localizationService.GetString("SequenceStart")));
            IsRunning = true;
            _cts = new CancellationTokenSource();
            // The body runs as a task with the token passed as state. Pooling is stopped first, so
            // the 100 ms timer stops itself on its next tick and device reads come from publish
            // and the steps.
            Task task = new Task(x =>
            {
                CancellationToken token = (CancellationToken)x;
                poolingService.StopPooling();

                Controls_Data controlsData = dataService.GetControlsData();
                UpdateFromControlsData(controlsData);
                LineChart.ClearPredictionCurrentData();

                // Seeds the prediction curve with the current time and targets and draws that
                // point. It then appends one predicted pass of the whole sequence; the returned
                // end point is where the next pass starts.
                StateData dataState = new StateData(this._globalSW.Elapsed, this._targetTemperature, this._targetCurrent, this._targetPower);
                LineChart.AppendPredictionData(dataState);
                dataState = this.AppendPredicionData(dataState);

                PredictionCBEnable = true;
                // Carries the LD output level from step to step by ref, starting from the present
                // target.
                double currentNumber = TargetLDOutput;
                int cyclesCounter = 0;
                currentIndex = 0;
                _countOfImmediately = 0;
                while (true)
                {
                    // Invoke receives publish and the token. Any exception it lets out ends the
                    // loop, and the task moves to the fault continuation.
                    foreach (Step item in this._sequence)
                    {
                        ++this.currentIndex;

                        // selected step changed
                        this.SelectedIndex = this._sequence.IndexOf(item);
                        item.Invoke(ref currentNumber, this.publishAction, token);

                        // Immediate LD output steps are counted after they run, and publish adds
                        // this count to currentIndex when revising prediction data. Example: in a
                        // pass of an immediate LD step followed by a temperature step, the second
                        // step revises index 2 + 1 = 3.
                        if (item.StepTarget == StepTarget.LDOutput && item.RampMode == RampMode.Immediately)
                        {
                            ++this._countOfImmediately;
                        }
                    }

                    // refresh cyclesCounter
                    ++cyclesCounter;
                    // Example with IsCycle true and Cycles set to 2. After pass 1 the counter is
                    // 1, so pass 2's prediction is appended from the present time. After pass 2 it
                    // is 2, and the loop breaks without predicting a third pass.
                    dataState.Time = this._globalSW.Elapsed;
                    if (IsCycle && cyclesCounter >= Cycles)
                    {
                        break;
                    }

                    dataState = this.AppendPredicionData(dataState);
                }
            }, _cts.Token);

            // when task run successfully.
            task.ContinueWith(x =>
            {
                // Runs only after every pass has finished. It refreshes the display from the
                // device, purges the data service and restarts pooling, then posts the completion
                // message.
                IsRunning = false;
                Controls_Data controlsData = dataService.GetControlsData();
                UpdateFromControlsData(controlsData);
                dataService.Purge();
                poolingService.StartPooling();
                messenger.Send(new StatusMessageArgs(localizationService.GetString("SequenceCompleted")));
            }, TaskContinuationOptions.OnlyOnRanToCompletion);

            // task face exception
            task.ContinueWith(x =>
            {
                // Handles cancellation and any exception. Only SequenceCancelled and LaserDisabled
                // trigger the refresh and purge, inside their own try. DeviceError or any other
                // failure skips that step but still restarts pooling. The exception message is
                // used as the localization key for the status text, and Handle returns true for
                // every inner exception.
                IsRunning = false;
                LogHelper.Error("Failed to run sequence. Error: " + x.Exception?.InnerException.ToString());

                // task exception is "SequenceCancelled" or "LaserDisabled"
                if (x.Exception.InnerException.Message == "SequenceCancelled" || x.Exception.InnerException.Message == "LaserDisabled")
                {
                    try
                    {
                        Controls_Data controlsData = dataService.GetControlsData();
                        UpdateFromControlsData(controlsData);
                        dataService.Purge();
                    }
                    catch (Exception e)
                    {
                        LogHelper.Error("Failed to clear data after failure of sequence. Error: " + e);
                    }
                }

                poolingService.StartPooling();
                messenger.Send(new StatusMessageArgs(localizationService.GetString(x.Exception.InnerException.Message)));
                x.Exception.Handle(ex => { return true; });

            }, TaskContinuationOptions.NotOnRanToCompletion);
            task.Start();
        }

        /// <summary>
        /// Open sequence setting window.
        /// </summary>
        private void OnSequenceSetting()
        {
            // Opens the sequence editor modally with this view model as its DataContext, so its
            // edits act on the same Sequence and commands. The window is owned by, and centred on,
            // the main window only in stand-alone mode. IsSettingEnabled stays false while
            // ShowDialog blocks.
            var window = new SequenceSettingWindow();

            if (this.IsStandAlone)
            {
                window.Owner = Application.Current.MainWindow;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            window.Closed += (sender, e) =>
            {
                this.IsSettingEnabled = true;  // reset parm
            };
            window.ShowInTaskbar = false;
            window.DataContext = this;
            this.IsSettingEnabled = false;   // disable in main page
            window.ShowDialog();
        }

        /// <summary>
        /// Save line chart with picture.
        /// </summary>
        private void OnSaveImage()
        {
            // Renders the chart at its current actual size in pixels, at 96 DPI with premultiplied
            // BGRA.
            var bmp = new RenderTargetBitmap((int)LineChart.ActualWidth, (int)LineChart.ActualHeight, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
            bmp.Render(LineChart);

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = "chart";
            dlg.Filter = "JPEG File Interchange Format|*.jpg|Portable Network Graphics|*.png";
            var res = dlg.ShowDialog(Application.Current.MainWindow);
            if (res == true)
            {
                using (var stream = new FileStream(dlg.FileName, FileMode.Create))
                {
                    BitmapEncoder encoder = null;
                    // The extension chosen in the dialog selects the encoder. Through the filter,
                    // the dialog offers only .jpg and .png.
                    var ext = Path.GetExtension(dlg.FileName);
                    if (ext == ".png")
                    {
                        encoder = new PngBitmapEncoder();
                    }
                    else if (ext == ".jpg")
                    {
                        encoder = new JpegBitmapEncoder();
                    }

                    if (encoder == null)
                    {
                        return;
                    }

                    encoder.Frames.Add(BitmapFrame.Create(bmp));
                    encoder.Save(stream);
                }
            }
        }

        /// <summary>
        /// Clears the chart.
        /// </summary>
        private void OnClearChart()
        {
            // Clearing goes through Initialize, which also restarts pooling and the timer, resets
            // the stopwatch to zero, reloads the ranges and re-reads the device.
            this.Initialize();
        }

        /// <summary>
        /// Turn on/off chart auto zoom.
        /// </summary>
        private void OnAutoScale()
        {
            this.IsAutoScale = !this._isAutoScale;
        }

        /// <summary>
        /// 发送命令
        /// </summary>
        /// <param name="isReviseTemp"></param>
        private void publish(bool isReviseTemp)
        {
            // Runs on the sequence task between step actions. Throwing LaserDisabled when the
            // laser is off or locked ends the run through the fault continuation, which treats
            // that message like a cancel.
            Controls_Data controlsData = this.dataService.GetControlsData();

            // laser is disable, or in lock, throw exception
            if (!controlsData.IsLaserEnabled || controlsData.IsLocked)
            {
                throw new Exception("LaserDisabled");
            }

            TimeSpan timeSpan = this._globalSW.Elapsed;

            // revise
            if (isReviseTemp)
            {
                // With true, the prediction point at currentIndex + _countOfImmediately is moved
                // to the present time, and no reading report is taken.
                this.LineChart.RevisePredictionData(this.currentIndex + this._countOfImmediately, timeSpan);
            }
            else
            {
                // read device
                Reading_Data readingData = this.dataService.GetReadingData();

                // error, throw exception
                if(readingData.ErrorCode != 0)
                {
                    // A non-zero ErrorCode ends the run. The fault continuation then skips the
                    // purge, still restarts pooling and shows the localized DeviceError text.
                    throw new Exception("DeviceError");
                }

                this.UpdateFromReadingData(readingData);
            }

            // update display.
            this.UpdateFromControlsData(controlsData);
            // Both branches end by refreshing controls and fetching fresh converted values, which
            // also appends a measured chart point.
            this.UpdateFromConvertedValue(this.dataService.GetConvertedValuesData());
        }

        /// <summary>
        /// Append prediction data
        /// </summary>
        /// <param name="data">line chat data</param>
        /// <returns></returns>
        private StateData AppendPredicionData(StateData data)
        {
            // Chains step predictions: each step starts from the last point produced before it.
            // The end point is returned so that the next pass continues from it. The first step
            // must yield at least one point, because the last element is indexed right after it.
            List<StateData> list = new List<StateData>();
            foreach (Step item in this._sequence)
            {
                list.AddRange(item.GetPredicionData(data));
                data = list[list.Count - 1];
            }

            // append prediction
            LineChart.AppendPredictionData(list);
            return data;
        }

        private void DataGridInsert()
        {
            // The new step goes in at SelectedIndex, so the selected step and those below it shift
            // down; with no selection (-1) it goes at the end. Example: with 3 steps and index 1
            // selected, the new step becomes Id 2.
            Step step = new Step(this.dataService, this.messenger);
            if (SelectedIndex == -1)
            {
                _sequence.Add(step);
            }
            else
            {
                _sequence.Insert(SelectedIndex, step);
            }
        }

        /// <summary>
        /// Removes the selected steps, matched by reference and in sequence order. It then keeps
        /// the same index selected, or moves the selection to the last row. Example: with 5 steps,
        /// index 4 selected and 2 deleted, 3 remain, so index 2 is selected; deleting all steps
        /// selects -1.
        /// </summary>
        private void DataGridDelete(ICollection<object> selectItems)
        {
            if (selectItems.Count == 0) return;
            // This local hides the field of the same name and only remembers the selection.
            int currentIndex = SelectedIndex;
            List<Step> itemToRemove = new List<Step>();
            foreach (var item in _sequence)
            {
                foreach (var c in selectItems)
                {
                    if (c == item)
                    {
                        itemToRemove.Add(c as Step);
                    }
                }
            }
            _sequence.RemoveRange(itemToRemove);
            if (_sequence.Count <= currentIndex)
            {
                SelectedIndex = _sequence.Count - 1;
            }
            else
            {
                SelectedIndex = currentIndex;
            }
        }

        private void DataGridDeleteAll()
        {
            _sequence.Clear();
        }

        /// <summary>
        /// Cut selected step
        /// </summary>
        /// <param name="selectItems"></param>
        private void DataGridCutItems(ICollection<object> selectItems)
        {
            // if none, return
            if (selectItems.Count == 0)
            {
                return;
            }

            // copyItems holds the original step objects, not clones. Paste clones them, so one cut
            // can be pasted many times without the pasted steps sharing objects.
            copyItems.Clear();
            foreach (var item in _sequence)
            {
                foreach (var c in selectItems)
                {
                    if (c == item)
                    {
                        copyItems.Add(c as Step);
                    }
                }
            }
            _sequence.RemoveRange(copyItems);
        }

        /// <summary>
        /// Copy selected steps
        /// </summary>
        /// <param name="selectItems"></param>
        private void DataGridCopyItems(ICollection<object> selectItems)
        {
            // Same matching as cut, but the steps stay in the sequence. Because copyItems keeps
            // references, edits made to a copied step before pasting show up in the pasted clones.
            if (selectItems.Count == 0) return;

            copyItems.Clear();
            foreach (var item in _sequence)
            {
                foreach (var c in selectItems)
                {
                    if (c == item)
                    {
                        copyItems.Add(c as Step);
                    }
                }
            }
        }

        private void DataGridPasteItems()
        {
            // Each paste clones again, so pasting twice gives two independent sets. The clones go
            // in at SelectedIndex in copy order, or at the end when nothing is selected.
            if (copyItems.Count == 0) return;
            List<Step> pasteItems = new List<Step>();
            foreach (var item in copyItems)
            {
                pasteItems.Add(item.Clone() as Step);
            }

            if (SelectedIndex == -1)
            {
                _sequence.AddRange(pasteItems);
            }
            else
            {
                _sequence.InsertRange(SelectedIndex, pasteItems);
            }
        }
        /// <summary>
        /// Save the current sequence to file.
        /// The format will be csv
        /// </summary>
        private void DataGridExport()
        {
            // Writes ASCII CSV: a header line of MWAdjustMode, AdjustCurrent and
            // User_Current_Limit, then one row per step. Import reads the header back and checks
            // it against the device before loading any rows.
            SaveFileDialog s = new SaveFileDialog();
            s.Filter = "csv files (*.csv)|*.csv;";
            bool ?isHaveFile = s.ShowDialog();
            if (!(bool)isHaveFile)
            {
                return;
            }

            FileStream fileStream = new FileStream(s.FileName, FileMode.Create);
            StreamWriter sw = new StreamWriter(fileStream, Encoding.ASCII);
            // first line is the title of the table
            //--Header--
            string _record = string.Format("{0},{1},{2}", dataService.ControlsData.MWAdjustMode, dataService.ControlsData.AdjustCurrent, dataService.ControlsData.User_Current_Limit);
            sw.WriteLine(_record);
            //--Data--
            for (int i = 0; i < _sequence.Count; i++)
            {
                // Rows are laid out as Id, StepTarget, TargetValue, RampMode, RampValue. Wait rows
                // leave the value blank, and Temperature rows leave both ramp fields blank.
                // Example: a first step to 25 degrees gives 1,Temperature,25 followed by two blank
                // fields.
                _record = "";
                _record += _sequence[i].Id.ToString() + ",";
                _record += _sequence[i].StepTarget.ToString() + ",";
                //if the value of target is wait, the table show null
                if (_sequence[i].StepTarget == StepTarget.Wait)
                {
                    _record += " ,";
                }
                else
                {
                    // Numbers are formatted with ToString under the current culture, and import
                    // parses them with TryParse under the same culture.
                    _record += _sequence[i].TargetValue.ToString() + ",";
                }

                // if the value of target is teperpature, the table show null
                if (_sequence[i].StepTarget == StepTarget.Temperature)
                {
                    _record += " ,";
                    _record += " ";
                }
                else
                {
                    _record += _sequence[i].RampMode.ToString() + ",";
                    _record += _sequence[i].RampValue.ToString();
                }

                sw.WriteLine(_record);
            }
            sw.Close();
            fileStream.Close();
        }

        /// <summary>
        /// Import from csv file, and store the data into current sequence
        /// </summary>
        private void DataGridImport()
        {
            //if dialog't right, return
            OpenFileDialog s = new OpenFileDialog();
            // Reads the header first. If its settings differ from the device and the user
            // declines, the sequence is left untouched. An empty file skips the header check and
            // just clears the sequence.
            s.Filter = "csv files (*.csv)|*.csv;";
            if (!(bool)s.ShowDialog())
                return;

            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(s.FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                StreamReader sr = new StreamReader(fileStream, Encoding.ASCII);
                string str = "";
                string[] arrstr = null;

                //first line is header
                if ((str = sr.ReadLine()) != null)
                {
                    arrstr = str.Split(',');
                    bool isFromThreshold, isCurrentAdjust;
                    float useCurrentLimit;
                    // The header needs at least three fields: two booleans as written by
                    // bool.ToString, then a float. Anything else throws and is shown in a message
                    // box.
                    if (arrstr.Length < 3 ||
                        !bool.TryParse(arrstr[0], out isFromThreshold) ||
                        !bool.TryParse(arrstr[1], out isCurrentAdjust) ||
                        !float.TryParse(arrstr[2], out useCurrentLimit))
                    {
                        throw new Exception("Load data failed.");
                    }

                    if (!CheckSettings(isFromThreshold, isCurrentAdjust, useCurrentLimit))
                    {
                        return;
                    }
                }

                _sequence.Clear();

                // every turn to read data to generat a step group
                while ((str = sr.ReadLine()) != null)
                {
                    // The Id field is ignored, because RefreshID renumbers steps as they are
                    // added. Wait rows keep targetValue 0, and Temperature rows keep RampMode Time
                    // with a ramp value of 5.
                    arrstr = str.Split(',');

                    // there exists same info to get the specified values generat a new step
                    StepTarget targetState = StepTarget.LDOutput;
                    double targetValue = 0;
                    RampMode rampState = RampMode.Time;
                    double rampValue = 5;
                    // A row with fewer fields than its target needs throws an index exception.
                    // That is caught below and shown like any other load failure.
                    if (!Enum.TryParse(arrstr[1], out targetState))
                    {
                        throw new Exception("Load data failed.");
                    }

                    if (targetState != StepTarget.Wait && !double.TryParse(arrstr[2], out targetValue))
                    {
                        throw new Exception("Load data failed.");
                    }

                    if (targetState != StepTarget.Temperature)
                    {
                        if (!Enum.TryParse(arrstr[3], out rampState) || !double.TryParse(arrstr[4], out rampValue))
                        {
                            throw new Exception("Load data failed.");
                        }
                    }

                    // TargetValue and RampValue take strings, so the parsed numbers are formatted
                    // back with ToString.
                    Step step = new Step(dataService, messenger)
                    {
                        // step value
                        StepTarget = targetState,
                        TargetValue = targetValue.ToString(),
                        RampMode = rampState,
                        RampValue = rampValue.ToString()
                    };

                    _sequence.Add(step);

                }
                // close
                fileStream.Close();
                sr.Close();
            }
            catch (Exception ex)
            {
                LogHelper.Error("Failed to import file. Error: " + ex);
                MessageBox.Show(ex.Message);
            }
            finally
            {
                fileStream?.Close();
            }
        }

        /// <summary>
        /// Compares the file's range mode, adjust mode and user current limit with the device's
        /// cached controls. With no difference it returns true silently; otherwise it lists the
        /// differing items and asks the user. No returns false and aborts the import. Yes writes
        /// the file's three settings to the device and calls Initialize, so the ranges match before
        /// rows load.
        /// </summary>
        private bool CheckSettings(bool isFromThreshold, bool adjustCurrent, float userCurrentLimit)
        {
            string comma = localizationService.GetString("Comma");
            string inconsistentItems = string.Empty;
            if (isFromThreshold != dataService.ControlsData.MWAdjustMode)
            {
                inconsistentItems += localizationService.GetString("RangeSettings") + comma;
            }
            if (adjustCurrent != dataService.ControlsData.AdjustCurrent)
            {
                inconsistentItems += localizationService.GetString("AdjustMode") + comma;
            }
            if (userCurrentLimit != dataService.ControlsData.User_Current_Limit)
            {
                inconsistentItems += localizationService.GetString("UserCurrentLimit");
            }

            if (!string.IsNullOrEmpty(inconsistentItems))
            {
                // Only the user limit item is added without a trailing separator, so the trim
                // applies whenever that item is absent. Example: if only AdjustMode differs, the
                // localized AdjustMode text plus a separator is trimmed to just the text.
                if (inconsistentItems.EndsWith(comma))
                {
                    inconsistentItems = inconsistentItems.Substring(0, inconsistentItems.Length - comma.Length);
                }

                if (MessageBox.Show(string.Format(localizationService.GetString("InconsistentSettings"), inconsistentItems), "Thorlabs " + ThorlabsProduct.ProductShortDisplayName, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) != MessageBoxResult.Yes)
                {
                    return false;
                }

                Controls_Data controlsDataClone = dataService.ControlsData.Clone();
                controlsDataClone.AdjustCurrent = adjustCurrent;
                controlsDataClone.MWAdjustMode = isFromThreshold;
                controlsDataClone.User_Current_Limit = userCurrentLimit;
                dataService.SetReport(controlsDataClone);
                Initialize();
            }

            return true;
        }

        private void RefreshID()
        {
            // Ids are 1-based positions, so three steps read 1, 2, 3 after each change.
            int id = 1;
            foreach (var item in _sequence)
            {
                item.Id = id;
                id++;
            }
        }
        #endregion

        #region messager handle
        /// <summary>
        /// A connect re-initializes from the device. A disconnect cancels a running sequence, whose
        /// fault continuation then restarts pooling.
        /// </summary>
        private void ApplyIsConnected(DeviceConnectedArgs e)
        {
            IsConnected = e.IsConnected;
            if (_isConnected)
            {
                Initialize();
            }
            else
            {
                if (IsRunning) _cts.Cancel();
            }
        }

        /// <summary>
        /// After the settings window changes device settings, this rebuilds ranges, chart and
        /// display. It is ignored while disconnected.
        /// </summary>
        private void ApplySettings(ApplySettingsArgs e)
        {
            if (_isConnected)
            {
                Initialize();
            }
        }

        /// <summary>
        /// A message with IsStart set while a run is active cancels the run and skips
        /// re-initializing. Any other message re-initializes when connected.
        /// </summary>
        private void OnPlatformSequence(PlatformSequenceArgs e)
        {
            if (e.IsStart && this._isRunning)
            {
                this._cts.Cancel();
                return;
            }

            if (_isConnected)
            {
                Initialize();
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Reads SequenceStepInterval as an integer cast to Interval. If the key is missing or not
        /// a number, it logs, falls back to Interval500ms and rewrites the setting, so later reads
        /// find the default.
        /// </summary>
        private void InitInverval()
        {
            var config = ThorlabsProduct.PersonalizationConfig;
            Interval interval;
            try
            {
                interval = (Interval)int.Parse(config.AppSettings.Settings["SequenceStepInterval"].Value);
            }
            catch (Exception ex)
            {
                LogHelper.Error("Failed to initialize sequence step interval.  Error: " + ex);
                interval = Interval.Interval500ms;
                config.AppSettings.Settings.Remove("SequenceStepInterval");
                config.AppSettings.Settings.Add("SequenceStepInterval", ((int)interval).ToString());
                config.Save();
            }

            S4FCSpecs.SequenceStepInterval = interval;
        }

        /// <summary>
        /// Initialize main window in two cases.
        /// 1. Running automatically when the program starts.
        /// 2. Running when settings in the settings window exchange with device.
        /// </summary>
        private void Initialize()
        {
            // Stops pooling and the timer first, so nothing else reads the device while it is
            // reset. The control report is resent with reports enabled, and with the laser enabled
            // again if LDCountDown shows it is still counting down.
            try
            {
                this.poolingService.StopPooling();
                _globalSW.Reset();
                _updateValueTimer.Stop();
                Reading_Data readingData = dataService.GetReadingData();
                Controls_Data controlsDataClone = dataService.GetControlsData().Clone();
                controlsDataClone.IsReportEnabled = true; // reset enable report
                if (readingData.LDCountDown > 0)
                {
                    controlsDataClone.IsLaserEnabled = true; // reset laser enable
                }
                dataService.SetReport(controlsDataClone);

                // Ranges are rebuilt after the report write, so they reflect the controls just
                // sent.
                OnChangeRanges(new ChangeRangesArgs());  // refresh range

                // The chart is cleared and the stopwatch started together, so chart time restarts
                // at zero.
                LineChart.Clear();
                _globalSW.Start();

                ConvertedValues_Data convertedValuesData = dataService.GetConvertedValuesData();
                UpdateFromControlsData(dataService.ControlsData);
                UpdateFromConvertedValue(convertedValuesData);
                UpdateFromReadingData(readingData);
                // Set after the initial refresh, so later control updates leave targets and lock
                // alone until GetDeviceValue clears the flag.
                this.pauseUpdateControlPanel = true;
                _updateValueTimer.Start();
                PredictionCBEnable = false;
                this.poolingService.StartPooling();
            }
            catch (Exception ex)
            {
                // Any failure here is treated as a lost connection and sends ConnectionDropedArgs
                // with a warning.
                LogHelper.Error("Failed to initialize. Error: " + ex);
                messenger.Send(new ConnectionDropedArgs { IsShowWarning = true });
            }
        }

        /// <summary>
        /// Handles a request to read one report. It clears the pause flag, checks IsCanceled before
        /// and after the device read, and updates the part of the display that matches the report
        /// type. It then replies with GetReportArgs carrying the laser enabled and enabling states.
        /// On failure it logs and sets IsConnected to false on the request.
        /// </summary>
        private void GetDeviceValue(GetDeviceValueArgs e)
        {
            try
            {
                this.pauseUpdateControlPanel = false;
                if (e.IsCanceled)
                    return;

                object obj = dataService.GetReport();
                if (e.IsCanceled)
                    return;

                GetReportArgs getResult = new GetReportArgs();
                if (obj is Controls_Data)
                {
                    UpdateFromControlsData(dataService.ControlsData);
                }
                else if (obj is ConvertedValues_Data)
                {
                    // The timer is stopped around this update, so UpdateValue does not append a
                    // measured point at the same moment. Starting it here also resumes a timer
                    // that had stopped itself.
                    _updateValueTimer.Stop();
                    UpdateFromConvertedValue(dataService.ConvertedValuesData);
                    _updateValueTimer.Start();
                }
                else if (obj is Reading_Data)
                {
                    UpdateFromReadingData(dataService.ReadingData);
                }
                else if (obj is Reading_Controls_Data)
                {
                    UpdateFromControlsData(dataService.ControlsData);
                }

                getResult.IsLaserEnabled = _isDeviceEnabled;
                getResult.IsEnabling = dataService.ReadingData.LDCountDown > 0;
                messenger.Send(getResult);
            }
            catch (Exception ex)
            {
                LogHelper.Error("Failed to get device value. Error: " + ex);
                e.IsConnected = false;
            }
        }

        #region update ui values
        private void UpdateFromReadingData(Reading_Data data)
        {
            // The countdown takes priority: while LDCountDown is above zero, the status is
            // Enabling even if the laser flag is set.
            IsStable = data.IsTempGood;
            if (data.LDCountDown > 0)
            {
                DeviceStatus = DeviceStatus.Enabling;
            }
            else
            {
                DeviceStatus = IsDeviceEnabled ? DeviceStatus.Enabled : DeviceStatus.Disabled;
            }
        }

        private void UpdateFromConvertedValue(ConvertedValues_Data data)
        {
            // Writes both backing fields directly instead of going through ActualLDOutput, whose
            // setter would keep only the active mode's value. Values are rounded to two places;
            // for example, 12.3456 mA shows as 12.35.
            _actualCurrent = Math.Round(data.LDMON_mA, 2);
            _actualPower = Math.Round(data.PDMON_mW, 2);
            ActualTemperature = Math.Round(data.TEC_TEMP, 2);
            // One notification covers both fields. The point appended next is stamped with
            // stopwatch time, so the timer, publish and GetDeviceValue all add to the same
            // measured curve.
            this.RaisePropertyChanged("ActualLDOutput");
            
            // append data
            this.LineChart.AddMessuredData(new StateData(_globalSW.Elapsed, ActualTemperature, _actualCurrent, _actualPower));
            if (_isAutoScale)
            {
                this.LineChart.ZoomExtents(0);
            }
        }

        /// <summary>
        /// Sets status from the laser flag, falling back to the reading countdown. Targets and lock
        /// are written to backing fields rather than setters, so nothing is sent back to the
        /// device. They are skipped while pauseUpdateControlPanel is set.
        /// </summary>
        private void UpdateFromControlsData(Controls_Data data)
        {
            IsDeviceEnabled = data.IsLaserEnabled;
            if (IsDeviceEnabled)
            {
                DeviceStatus = DeviceStatus.Enabled;
            }
            else
            {
                DeviceStatus = dataService.ReadingData.LDCountDown > 0 ? DeviceStatus.Enabling : DeviceStatus.Disabled;
            }

            if (!pauseUpdateControlPanel)
            {
                _isLock = data.IsLocked;
                _targetTemperature = data.TEC_SetTemp;
                // Only the active mode's target is taken, since the report carries a single
                // LD_Output_SetPoint.
                if (this.AdjustCurrent)
                {
                    _targetCurrent = data.LD_Output_SetPoint;
                }
                else
                {
                    _targetPower = data.LD_Output_SetPoint;
                }
                RaisePropertyChanged("IsLock");
                RaisePropertyChanged("TargetTemperature");
                RaisePropertyChanged("TargetLDOutput");
            }
        }

        /// <summary>
        /// Received a new message and update the message area in the display.
        /// </summary>
        /// <param name="e"></param>
        private void OnStatusMessageReceived(StatusMessageArgs e)
        {
            // A null message is ignored. Otherwise the text is set on the UI thread, and this call
            // waits until that is done.
            if (e == null) return;
            DispatcherHelper.UIDispatcher.Invoke(() =>
            {
                StatusMessage = e.Message;
            });
        }
        #endregion
        #endregion
    }
}
