/*
 * Drives the main device view: it reads the device through the data service, shows current, power
 * and temperatures, sends set points back, plots measured and predicted values against one
 * stopwatch, and edits, runs, saves and loads a sequence of steps. Input comes from bound commands
 * and from messenger messages registered in the constructor: connection changes, device reads,
 * platform start requests, status text and profile files. UpdateValues reads every value and
 * writes the set points to their backing fields, so a readback is not sent back, while the Current
 * and TargetTemperature setters clamp, round and send. OnStart runs the sequence on a task with
 * pooling stopped; each step calls publish, which checks the enable state, revises the prediction
 * curve and reads the device. A continuation then restarts pooling when the task ends.
 */
namespace Thorlabs.WPF.S5FC.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using Microsoft.Practices.ServiceLocation;
    using Microsoft.Practices.Unity;
    using Microsoft.Win32;
    using Thorlabs.PluginInterfaces.MessengerArgs;
    using Thorlabs.WPF.S5FC.Common;
    using Thorlabs.WPF.S5FC.Control;
    using Thorlabs.WPF.S5FC.DataServices;
    using Thorlabs.WPF.S5FC.Model;
    using Thorlabs.WPF.S5FC.MessengerArgs;
    using Thorlabs.WPF.S5FC.View;
    using Thorlabs.WPF.SharedLibrary;
    using Thorlabs.WPF.SharedLibrary.Common;
    using Thorlabs.WPF.SharedLibrary.DataServices;
    using Thorlabs.WPF.SharedLibrary.Localization;
    using Thorlabs.WPF.SharedLibrary.Logger;
    using Thorlabs.WPF.SharedLibrary.MessengerArgs;
    using Thorlabs.WPF.SharedLibrary.PoolingService;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using GalaSoft.MvvmLight.Threading;

    /// <summary>
    /// ViewModel of MainView: device readings and set points, the chart and the step sequence.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        #region fields
        /// <summary>
        /// Counts step invocations across all cycles of one run. OnStart resets it to 0, and
        /// publish adds _countOfImmediately to it to pick the prediction point to revise.
        /// </summary>
        private int currentIndex;

        /// <summary>
        /// Stopped for a whole sequence run and during Initialize, then started again. InitInverval
        /// sets its interval from the stored PollingInterval.
        /// </summary>
        private IPoolingService poolingService;

        private IMessenger messenger;

        /// <summary>
        /// A new source is made for each run. The start command, a platform start request and a
        /// disconnect cancel it, each only while IsRunning is true, so a source exists whenever it
        /// is cancelled.
        /// </summary>
        private CancellationTokenSource _cts;

        /// <summary>
        /// The chart
        /// </summary>
        public LineChart LineChart;

        /// <summary>
        /// Holds publish as a delegate made once in the constructor; each step receives it through
        /// Invoke and calls it back during the run.
        /// </summary>
        private Action<bool> publishAction;

        private S5FCDataService dataService;

        private ILocalizationService localizationService;

        /// <summary>
        /// Backing field of Current. UpdateValues writes it directly so a value read from the
        /// device is not sent back through SetCurrent.
        /// </summary>
        private double _current;

        private double _power;

        /// <summary>
        /// Backing field of TargetTemperature, written directly by UpdateValues for the same reason
        /// as _current.
        /// </summary>
        private double _targetTemperature;

        private double _actualTemperature;

        private bool _isDeviceEnabled;

        /// <summary>
        /// The global stopwatch: the chart's time axis.
        /// </summary>
        private Stopwatch _globalSW;

        private string _statusMessage;

        /// <summary>
        /// Steps copied or cut from the sequence.
        /// </summary>
        private List<Step> copyItems;

        /// <summary>
        /// Count of immediate current steps run in the current sequence.
        /// </summary>
        private int _countOfImmediately;

        /// <summary>
        /// While true, UpdateValues zooms the chart to its extents after each reading;
        /// AutoScaleCommand toggles it through IsAutoScale.
        /// </summary>
        private bool _isAutoScale = true;
        #endregion

        #region properties
        /// <summary>
        /// Read from the shared specs, which the constructor sets to 20..30; this property raises
        /// no change notice of its own.
        /// </summary>
        public Range<double> TemperatureRange
        {
            get { return S5FCSpecs.TemperatureRange; }
        }

        /// <summary>
        /// Starts at 0..200 from the constructor; Initialize replaces it with 0 to the device's
        /// operating current and raises the change.
        /// </summary>
        public Range<double> CurrentRange
        {
            get { return S5FCSpecs.CurrentRange; }
        }

        /// <summary>
        /// Set from status messages and from language changes, both through the UI dispatcher.
        /// </summary>
        public string StatusMessage
        {
            get { return _statusMessage; }
            set
            {
                if (value == _statusMessage)
                {
                    return;
                }

                _statusMessage = value;
                RaisePropertyChanged("StatusMessage");
            }
        }

        private bool _isConnected;
        public bool IsConnected
        {
            get { return _isConnected; }
            set
            {
                if (_isConnected == value)
                {
                    return;
                }

                _isConnected = value;
                RaisePropertyChanged("IsConnected");
            }
        }

        /// <summary>
        /// True: the sequence runs Cycles times; false: it repeats until cancelled.
        /// </summary>
        private bool _isCycle = true;
        public bool IsCycle
        {
            get { return _isCycle; }
            set
            {
                if (value == _isCycle)
                {
                    return;
                }

                _isCycle = value;
                RaisePropertyChanged("IsCycle");
            }
        }

        private int _cycles = 2;
        /// <summary>
        /// Only read while IsCycle is true. The run breaks once the finished cycle count reaches
        /// it, so 0 or a negative value still runs the sequence once.
        /// </summary>
        public int Cycles
        {
            get { return _cycles; }
            set
            {
                if (value == _cycles)
                {
                    return;
                }

                _cycles = value;
                RaisePropertyChanged("Cycles");
            }
        }

        /// <summary>
        /// The current read from the device; setting it clamps to the range, rounds to two
        /// decimals and sends it to the device.
        /// </summary>
        public double Current
        {
            get { return _current; }
            set
            {
                // Clamping comes before rounding: 250 with range 0..200 becomes 200, and 12.3456
                // becomes 12.35. The comparison uses the rounded value, so setting 12.3456 while
                // _current is 12.35 sends nothing.
                if (value > CurrentRange.Max)
                {
                    value = CurrentRange.Max;
                }
                else if (value < CurrentRange.Min)
                {
                    value = CurrentRange.Min;
                }

                if (Math.Round(value, 2) == _current)
                {
                    return;
                }

                _current = Math.Round(value, 2);
                dataService.SetCurrent(_current);
                RaisePropertyChanged("Current");
            }
        }

        public double TargetTemperature
        {
            get { return _targetTemperature; }
            set
            {
                // The rounded input is compared before clamping, so setting 35 while the value is
                // already 30 still stores 30, sends it again and raises the change.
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

                // Every accepted change goes to the device, including values set by OnLoadProfile.
                dataService.SetTargetTemperature(_targetTemperature);
                RaisePropertyChanged("TargetTemperature");
            }
        }

        /// <summary>
        /// Display only: UpdateValues fills it with the reading rounded to two decimals, and it is
        /// the temperature drawn as measured data.
        /// </summary>
        public double ActualTemperature
        {
            get { return _actualTemperature; }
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

        public double Power
        {
            get { return _power; }
            set
            {
                if (value == _power)
                {
                    return;
                }

                _power = value;
                RaisePropertyChanged("Power");
            }
        }

        public bool IsDeviceEnabled
        {
            get { return _isDeviceEnabled; }
            set
            {
                if (value == _isDeviceEnabled)
                {
                    return;
                }

                _isDeviceEnabled = value;
                RaisePropertyChanged("IsDeviceEnabled");
                // This view model is registered for StatusMessageArgs too, so its own message
                // comes back through OnStatusMessageReceived and becomes StatusMessage.
                messenger.Send(new StatusMessageArgs(localizationService.GetString(_isDeviceEnabled ? "LaserEnabled" : "LaserDisabled")));
            }
        }

        /// <summary>
        /// Its CollectionChanged handler renumbers the step Ids on each change event.
        /// </summary>
        private MyObservableCollection<Step> _sequence = new MyObservableCollection<Step>();
        public MyObservableCollection<Step> Sequence
        {
            get { return _sequence; }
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

        private int _selectedIndex;
        /// <summary>
        /// -1 means no selection, in which case insert and paste append. During a run the task sets
        /// it to the step being executed.
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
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

        private bool _isRunning;
        /// <summary>
        /// Set true on the calling thread when a run starts and false in whichever continuation
        /// ends it; OnStart uses it to decide between start and cancel.
        /// </summary>
        public bool IsRunning
        {
            get { return _isRunning; }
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

        private bool _isShowDataGrid = true;
        public bool IsShowDataGrid
        {
            get { return _isShowDataGrid; }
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
        /// False while the sequence setting window is open.
        /// </summary>
        private bool _isSettingEnabled = true;
        /// <summary>
        /// Bound state; OnSequenceSetting sets it false before showing the dialog, and the dialog's
        /// Closed handler sets it back.
        /// </summary>
        public bool IsSettingEnabled
        {
            get { return _isSettingEnabled; }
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
        /// When true, the sequence dialog is owned by the application's main window and centred on
        /// it.
        /// </summary>
        public bool IsStandAlone { get; set; }

        public bool IsAutoScale
        {
            get { return this._isAutoScale; }
            set
            {
                if (value == this._isAutoScale)
                {
                    return;
                }

                this._isAutoScale = value;
                // The chart's X axis follows the new mode before the change is raised.
                this.LineChart.SetXAxisAutoRange(value);
                RaisePropertyChanged("IsAutoScale");
            }
        }
        #endregion

        #region commands
        public ICommand StartCommand { get; private set; }

        public ICommand SequenceSettingCommand { get; private set; }

        public ICommand DataGridInsertCommand { get; private set; }

        public ICommand DataGridDeleteCommand { get; private set; }

        public ICommand DataGridDeleteAllCommand { get; private set; }

        public ICommand DataGridCutItemsCommand { get; private set; }

        public ICommand DataGridCopyItemsCommand { get; private set; }

        public ICommand DataGridPasteItemsCommand { get; private set; }

        public ICommand SaveImageCommand { get; private set; }

        public ICommand ClearhChartCommand { get; private set; }

        public ICommand AutoScaleCommand { get; private set; }
        #endregion

        #region constructor
        /// <summary>
        /// Fixed defaults for the ranges and the minimum stable time are set before anything reads
        /// them. Services and messenger handlers are wired before the commands, and InitInverval
        /// runs last because it needs the pooling service.
        /// </summary>
        public MainViewModel(UnityServiceLocator localServiceLocator, LineChart lineChart)
        {
            S5FCSpecs.TemperatureRange = new Range<double>(20, 30);
            S5FCSpecs.CurrentRange = new Range<double>(0, 200);
            S5FCSpecs.MinTemperatureStableTime = 1000;
            dataService = localServiceLocator.GetInstance<DataService>() as S5FCDataService;
            poolingService = localServiceLocator.GetInstance<IPoolingService>();
            this.localizationService = ServiceLocator.Current.GetInstance<ILocalizationService>();
            // Language changes only replace the status text; other text is not touched here.
            this.localizationService.LanguageChanged += new LanguageChangedHandler(this.LocalizationService_LanguageChanged);
            messenger = localServiceLocator.GetInstance<IMessenger>();
            // Each registration ties a message type to one handler, with this instance as
            // recipient.
            messenger.Register<GetDeviceValueArgs>(this, GetDeviceValue);
            messenger.Register<DeviceConnectedArgs>(this, ApplyIsConnected);
            messenger.Register<StatusMessageArgs>(this, OnStatusMessageReceived);
            messenger.Register<PlatformSequenceArgs>(this, OnPlatformSequence);
            messenger.Register<SaveProfileEventArgs>(this, OnSaveProfile);
            messenger.Register<LoadProfileEventArgs>(this, OnLoadProfile);

            StartCommand = new RelayCommand(OnStart);
            SequenceSettingCommand = new RelayCommand(OnSequenceSetting);
            DataGridInsertCommand = new RelayCommand(DataGridInsert);
            DataGridDeleteCommand = new RelayCommand<ICollection<object>>(DataGridDelete);
            DataGridDeleteAllCommand = new RelayCommand(DataGridDeleteAll);
            DataGridCutItemsCommand = new RelayCommand<ICollection<object>>(DataGridCutItems);
            DataGridCopyItemsCommand = new RelayCommand<ICollection<object>>(DataGridCopyItems);
            DataGridPasteItemsCommand = new RelayCommand(DataGridPasteItems);
            SaveImageCommand = new RelayCommand(OnSaveImage);
            ClearhChartCommand = new RelayCommand(OnClearChart);
            AutoScaleCommand = new RelayCommand(OnAutoScale);

            this.LineChart = lineChart;

            // Keeps step Ids numbered 1..n in sequence order after any insert, delete, paste or
            // load.
            _sequence.CollectionChanged += _sequence_CollectionChanged;
            copyItems = new List<Step>();
            publishAction = publish;
            _globalSW = new Stopwatch();
            InitInverval();
        }
        #endregion

        #region event handlers
        private void LocalizationService_LanguageChanged(object sender, EventArgs e)
        {
            // The status text is set on the UI dispatcher whatever thread raises the event.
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
        /// One command both starts and stops: while running it only cancels, otherwise it starts a
        /// run on a new task.
        /// </summary>
        private void OnStart()
        {
            // The same command stops a running sequence by cancelling its token.
            if (IsRunning)
            {
                _cts.Cancel();
                return;
            }

            // An empty sequence starts nothing and sends no status message.
            if (_sequence.Count <= 0)
            {
                return;
            }

            messenger.Send(new StatusMessageArgs(localizationService.GetString("SequenceStart")));
            IsRunning = true;
            // The token reaches the task twice: as its cancellation token and as the state object
            // each step receives.
            _cts = new CancellationTokenSource();
            Task task = new Task(x =>
            {
                CancellationToken token = (CancellationToken)x;
                // Pooling is stopped for the whole run. Both continuations start it again.
                poolingService.StopPooling();

                // Reads the device first, so the prediction starts from the device's current set
                // points.
                UpdateValues();
                // Removes any prediction curve left from an earlier run.
                LineChart.ClearPredictionCurrentData();

                // The first prediction point is now on the chart's stopwatch, at the target
                // temperature and current just read.
                StateData dataState = new StateData(this._globalSW.Elapsed, this._targetTemperature, this._current);
                LineChart.AppendPredictionData(dataState);
                // Predicts one full pass of the sequence and keeps its last state to chain the
                // next pass.
                dataState = this.AppendPredicionData(dataState);

                // Passed by reference into every step, so a change a step makes carries into later
                // steps and cycles; it starts at the current read from the device.
                double currentNumber = _current;
                int cyclesCounter = 0;
                currentIndex = 0;
                _countOfImmediately = 0;
                while (true)
                {
                    foreach (Step item in this._sequence)
                    {
                        // Counts step invocations across all cycles: publish uses it to find the
                        // prediction point to revise.
                        ++this.currentIndex;

                        // IndexOf returns the first matching position, and setting the selection
                        // shows the running step.
                        this.SelectedIndex = this._sequence.IndexOf(item);
                        // Each step runs to its end inside this loop before the next one starts,
                        // calling publishAction as it goes.
                        item.Invoke(ref currentNumber, this.publishAction, token);

                        // publish adds this count to currentIndex, so each finished immediate
                        // current step moves later revision indices up by one.
                        if (item.StepTarget == StepTarget.Current && item.RampMode == RampMode.Immediately)
                        {
                            ++this._countOfImmediately;
                        }
                    }

                    ++cyclesCounter;
                    // Moves the chained state to the real elapsed time, so the next cycle's
                    // prediction starts from now rather than from the predicted end.
                    dataState.Time = this._globalSW.Elapsed;
                    // With Cycles = 2, the first pass leaves the counter at 1 and predicts a
                    // second pass; after the second it is 2 and the loop ends. With IsCycle false
                    // there is no break, so the run ends only through an exception, such as one
                    // from a step or from publish.
                    if (IsCycle && cyclesCounter >= Cycles)
                    {
                        break;
                    }

                    // The next cycle is predicted before it is run.
                    dataState = this.AppendPredicionData(dataState);
                }
            }, _cts.Token);

            // Runs only after the loop breaks normally: clears the running flag, reads the device
            // once more and restarts pooling.
            task.ContinueWith(x =>
            {
                IsRunning = false;
                UpdateValues();
                poolingService.StartPooling();
                messenger.Send(new StatusMessageArgs(localizationService.GetString("SequenceCompleted")));
            }, TaskContinuationOptions.OnlyOnRanToCompletion);

            // Runs when the task faults or is cancelled.
            task.ContinueWith(x =>
            {
                IsRunning = false;
                LogHelper.Error("Failed to run sequence. Error: " + x.Exception?.InnerException.ToString());
                poolingService.StartPooling();
                // The exception message is the localization key of the status text.
                messenger.Send(new StatusMessageArgs(localizationService.GetString(x.Exception.InnerException.Message)));
                // Marks the exception as observed so it is not rethrown as unobserved.
                x.Exception.Handle(ex => { return true; });
            }, TaskContinuationOptions.NotOnRanToCompletion);
            task.Start();
        }

        /// <summary>
        /// Opens a modal dialog for editing the sequence, which binds to this same view model.
        /// </summary>
        private void OnSequenceSetting()
        {
            var window = new SequenceSettingWindow();

            if (this.IsStandAlone)
            {
                window.Owner = Application.Current.MainWindow;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            window.Closed += (sender, e) =>
            {
                this.IsSettingEnabled = true;
            };
            window.ShowInTaskbar = false;
            // The dialog shares this view model.
            window.DataContext = this;
            this.IsSettingEnabled = false;
            window.ShowDialog();
        }

        private void OnSaveImage()
        {
            // Renders the chart at its current on-screen size at 96 dpi before the file name is
            // asked for.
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
                    var ext = Path.GetExtension(dlg.FileName);
                    // Only the exact extensions ".png" and ".jpg" pick an encoder; the bitmap is
                    // written only when one is picked.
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
        /// Clears the chart; connected, it also restarts the chart time and reads the device.
        /// </summary>
        private void OnClearChart()
        {
            if (_isConnected)
            {
                this.Initialize();
            }
            else
            {
                LineChart.Clear();
            }
        }

        /// <summary>
        /// Flips auto scale; the property setter passes the new mode to the chart.
        /// </summary>
        private void OnAutoScale()
        {
            this.IsAutoScale = !this._isAutoScale;
        }

        /// <summary>
        /// Called by the running step at each tick; true on a temperature poll, which moves the
        /// rest of the prediction curve to now.
        /// </summary>
        private void publish(bool isReviseTemp)
        {
            // The enable state is checked on every callback, and the thrown message doubles as a
            // localization key, so disabling the laser ends the run.
            if (!this.dataService.GetEnable())
            {
                throw new Exception("LaserDisabled");
            }

            if (isReviseTemp)
            {
                // The point index is the steps started so far plus the finished immediate current
                // steps. For the third step with one earlier immediate current step, currentIndex
                // is 3 and the count 1, so point 4 is revised.
                this.LineChart.RevisePredictionData(this.currentIndex + this._countOfImmediately, this._globalSW.Elapsed);
            }

            this.UpdateValues();
        }

        /// <summary>
        /// Chains the steps' predictions: each step predicts from the last point so far, and when a
        /// step yields no points the previous step's last point seeds the next. The first step must
        /// yield at least one point.
        /// </summary>
        private StateData AppendPredicionData(StateData data)
        {
            List<StateData> list = new List<StateData>();
            foreach (Step item in this._sequence)
            {
                list.AddRange(item.GetPredicionData(data));
                data = list[list.Count - 1];
            }

            // A whole pass goes to the chart in one call, and its last point is returned to seed
            // the next pass.
            LineChart.AppendPredictionData(list);
            return data;
        }

        private void DataGridInsert()
        {
            // Each new step gets the data service it will drive during a run.
            Step step = new Step(this.dataService);
            // The new step goes before the selected step, or to the end with no selection.
            if (SelectedIndex == -1)
            {
                _sequence.Add(step);
            }
            else
            {
                _sequence.Insert(SelectedIndex, step);
            }
        }

        private void DataGridDelete(ICollection<object> selectItems)
        {
            if (selectItems.Count == 0) return;
            // Local copy of the selection, made before removal changes it.
            int currentIndex = SelectedIndex;
            List<Step> itemToRemove = SelectedSteps(selectItems);
            _sequence.RemoveRange(itemToRemove);
            // The selection keeps its index when possible, else moves to the last step. With 5
            // steps, index 4 selected and two deleted, 3 <= 4 gives index 2; deleting every step
            // gives -1.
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

        private void DataGridCutItems(ICollection<object> selectItems)
        {
            if (selectItems.Count == 0) return;
            // Cut keeps the removed steps themselves; paste clones them, so pasting twice inserts
            // distinct steps.
            copyItems = SelectedSteps(selectItems);
            _sequence.RemoveRange(copyItems);
        }

        private void DataGridCopyItems(ICollection<object> selectItems)
        {
            if (selectItems.Count == 0) return;
            // Copy keeps references and clones only on paste, so edits made to the originals
            // before pasting show in the pasted steps.
            copyItems = SelectedSteps(selectItems);
        }

        /// <summary>
        /// The selected steps in sequence order.
        /// </summary>
        private List<Step> SelectedSteps(ICollection<object> selectItems)
        {
            List<Step> steps = new List<Step>();
            foreach (var item in _sequence)
            {
                if (selectItems.Contains(item))
                {
                    steps.Add(item);
                }
            }
            return steps;
        }

        private void DataGridPasteItems()
        {
            // Nothing happens until a cut or copy has stored at least one step.
            if (copyItems.Count == 0) return;
            List<Step> pasteItems = new List<Step>();
            foreach (var item in copyItems)
            {
                // A fresh clone per paste, so the same copied steps can be pasted repeatedly.
                pasteItems.Add(item.Clone() as Step);
            }

            // Pasted steps go in order before the selected step, or at the end with no selection.
            if (SelectedIndex == -1)
            {
                _sequence.AddRange(pasteItems);
            }
            else
            {
                _sequence.InsertRange(SelectedIndex, pasteItems);
            }
        }

        private void RefreshID()
        {
            // Ids restart at 1 and follow list order, so Id 3 is always the third step.
            int id = 1;
            foreach (var item in _sequence)
            {
                item.Id = id;
                id++;
            }
        }
        #endregion

        #region messager handle
        private void ApplyIsConnected(DeviceConnectedArgs e)
        {
            // A connect reinitializes the range, chart and readings.
            IsConnected = e.IsConnected;
            if (_isConnected)
            {
                Initialize();
            }
            else
            {
                // A disconnect during a run cancels the sequence.
                if (IsRunning) _cts.Cancel();
            }
        }

        private void OnPlatformSequence(PlatformSequenceArgs e)
        {
            // A start from the platform while running stops the sequence.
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

        private void GetDeviceValue(GetDeviceValueArgs e)
        {
            try
            {
                // A cancelled request reads nothing.
                if (e.IsCanceled)
                    return;
                UpdateValues();
            }
            catch (Exception ex)
            {
                LogHelper.Error("Failed to get device value. Error: " + ex);
                // A failed read is logged and reported back to the sender through the message's
                // IsConnected flag.
                e.IsConnected = false;
            }
        }

        private void OnStatusMessageReceived(StatusMessageArgs e)
        {
            // A null message is ignored; otherwise the text is set on the UI dispatcher.
            if (e == null) return;
            DispatcherHelper.UIDispatcher.Invoke(() =>
            {
                StatusMessage = e.Message;
            });
        }

        /// <summary>
        /// The toolbar's Save Profile: a csv whose header line holds the set points and the cycle
        /// setting, then one Id,Target,Value,RampMode,RampValue row a step (Wait has no value,
        /// Temperature no ramp).
        /// </summary>
        private void OnSaveProfile(SaveProfileEventArgs e)
        {
            SaveFileDialog s = new SaveFileDialog();
            s.Filter = "csv files (*.csv)|*.csv;";
            if (s.ShowDialog() != true)
            {
                return;
            }

            using (StreamWriter sw = new StreamWriter(s.FileName))
            {
                // The header holds the target temperature, current, cycle flag and cycle count,
                // e.g. "25,100,True,2".
                sw.WriteLine(string.Format("{0},{1},{2},{3}", _targetTemperature, _current, _isCycle, _cycles));
                foreach (Step step in _sequence)
                {
                    // Every row has five columns: a Current step gives "1,Current,100,Time,5", a
                    // Temperature step "2,Temperature,25, , ", and a Wait step a blank value
                    // column.
                    sw.WriteLine(string.Format("{0},{1},{2},{3}", step.Id, step.StepTarget,
                        step.StepTarget == StepTarget.Wait ? " " : step.TargetValue,
                        step.StepTarget == StepTarget.Temperature ? " , " : step.RampMode + "," + step.RampValue));
                }
            }
        }

        /// <summary>
        /// The toolbar's Load Profile: reads a file written by OnSaveProfile. The set points go
        /// through their setters, which clamp them and send them when connected. The sequence is
        /// cleared before the rows are read; a bad header or row ends in the message box, and the
        /// steps read before it stay.
        /// </summary>
        private void OnLoadProfile(LoadProfileEventArgs e)
        {
            OpenFileDialog s = new OpenFileDialog();
            s.Filter = "csv files (*.csv)|*.csv;";
            if (s.ShowDialog() != true)
            {
                return;
            }

            try
            {
                using (StreamReader sr = new StreamReader(s.FileName))
                {
                    // An empty file reads as one empty field, which fails the four-field check
                    // below.
                    string[] arrstr = (sr.ReadLine() ?? "").Split(',');
                    double targetTemperature, current;
                    bool isCycle;
                    int cycles;
                    if (arrstr.Length < 4 ||
                        !double.TryParse(arrstr[0], out targetTemperature) ||
                        !double.TryParse(arrstr[1], out current) ||
                        !bool.TryParse(arrstr[2], out isCycle) ||
                        !int.TryParse(arrstr[3], out cycles))
                    {
                        throw new Exception("Load data failed.");
                    }

                    // These setters clamp and send the set points.
                    TargetTemperature = targetTemperature;
                    Current = current;
                    IsCycle = isCycle;
                    Cycles = cycles;
                    // Cleared only after the header passes, so a bad header leaves the old
                    // sequence.
                    _sequence.Clear();

                    string str;
                    while ((str = sr.ReadLine()) != null)
                    {
                        // The Id column is ignored: ids are renumbered on every add.
                        arrstr = str.Split(',');
                        StepTarget targetState;
                        double targetValue = 0;
                        RampMode rampState = RampMode.Time;
                        double rampValue = 5;
                        // A Wait row skips the value parse and a Temperature row skips the ramp
                        // parse, keeping the defaults Time and 5. A row with too few columns, such
                        // as a blank last line, throws on indexing and ends the load like a failed
                        // parse.
                        if (!Enum.TryParse(arrstr[1], out targetState) ||
                            (targetState != StepTarget.Wait && !double.TryParse(arrstr[2], out targetValue)) ||
                            (targetState != StepTarget.Temperature && (!Enum.TryParse(arrstr[3], out rampState) || !double.TryParse(arrstr[4], out rampValue))))
                        {
                            throw new Exception("Load data failed.");
                        }

                        // Parsed numbers are stored back as strings; the Id comes from the
                        // renumbering on add.
                        _sequence.Add(new Step(dataService)
                        {
                            StepTarget = targetState,
                            TargetValue = targetValue.ToString(),
                            RampMode = rampState,
                            RampValue = rampValue.ToString()
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("Failed to load profile. Error: " + ex);
                // The message box shows the exception text, and steps loaded before the bad row
                // stay.
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Reads both intervals from the personal settings, writing 500 ms for a missing one, so
        /// the settings view finds its keys.
        /// </summary>
        private void InitInverval()
        {
            S5FCSpecs.SequenceStepInterval = ReadInterval("SequenceStepInterval");
            S5FCSpecs.PollingInterval = ReadInterval("PollingInterval");
            // The interval's integer value is what the pooling service receives.
            poolingService.SetInterval((int)S5FCSpecs.PollingInterval);
        }

        private Interval ReadInterval(string key)
        {
            var config = ThorlabsProduct.PersonalizationConfig;
            Interval interval;
            try
            {
                // A missing key or a non-number lands in the catch and falls back to 500 ms.
                interval = (Interval)int.Parse(config.AppSettings.Settings[key].Value);
            }
            catch (Exception ex)
            {
                LogHelper.Error("Failed to initialize " + key + ". Error: " + ex);
                interval = Interval.Interval500ms;
                // Remove then Add replaces the stored value, and Save writes it to the personal
                // settings.
                config.AppSettings.Settings.Remove(key);
                config.AppSettings.Settings.Add(key, ((int)interval).ToString());
                config.Save();
            }

            return interval;
        }

        /// <summary>
        /// On connect and on clearing the chart: reads the current range, restarts the chart time
        /// and reads the device.
        /// </summary>
        private void Initialize()
        {
            // Stops pooling so no read runs while the chart and stopwatch restart.
            try
            {
                this.poolingService.StopPooling();
                // The device's operating current bounds the current.
                S5FCSpecs.CurrentRange = new Range<double>(0, dataService.GetSpecs().IOp);
                RaisePropertyChanged("CurrentRange");
                // Reset, Clear, then Start: the chart empties and its time axis starts again at
                // zero.
                _globalSW.Reset();
                LineChart.Clear();
                _globalSW.Start();
                UpdateValues();
                this.poolingService.StartPooling();
            }
            catch (Exception ex)
            {
                LogHelper.Error("Failed to initialize. Error: " + ex);
                // Any failure here is logged and reported as a dropped connection with a warning.
                messenger.Send(new ConnectionDropedArgs { IsShowWarning = true });
            }
        }

        /// <summary>
        /// Reads the device, shows the values and adds them to the chart. The set points are
        /// written to their backing fields, so the readback is not sent back to the device.
        /// </summary>
        private void UpdateValues()
        {
            // The enable state goes through its setter, so each change also posts a status
            // message.
            IsDeviceEnabled = dataService.GetEnable();
            ActualTemperature = Math.Round(dataService.GetActualTemperature(), 2);
            Power = Math.Round(dataService.GetPower(), 2);
            double current = Math.Round(dataService.GetCurrent(), 2);
            double targetTemperature = Math.Round(dataService.GetTargetTemperature(), 2);
            // Readbacks are rounded to two decimals before comparing, so small noise below that
            // causes no change notice.
            if (current != _current)
            {
                _current = current;
                RaisePropertyChanged("Current");
            }
            if (targetTemperature != _targetTemperature)
            {
                _targetTemperature = targetTemperature;
                RaisePropertyChanged("TargetTemperature");
            }

            // Each reading adds a measured point at the stopwatch time, with the actual
            // temperature and current.
            this.LineChart.AddMessuredData(new StateData(_globalSW.Elapsed, _actualTemperature, _current));
            if (_isAutoScale)
            {
                this.LineChart.ZoomExtents(0);
            }
        }
        #endregion
    }
}
