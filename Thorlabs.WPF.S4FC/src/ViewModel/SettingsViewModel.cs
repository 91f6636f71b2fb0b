/*
 * A view model for a device settings panel that keeps local copies of the controls and device-info
 * reports and writes each user change back to the device. Each setter clones the current report,
 * changes one field and sends it with SetReport. Some setters then send messenger notices so other
 * views reapply settings or recompute ranges. Initialization must run before the properties show
 * device values: it reads both reports, fills the backing fields directly and raises change
 * notices. OnRestore asks the device for defaults and then runs Initialization again, while the
 * step interval is saved to the personalization config instead of the device.
 */
#region Using

using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Unity;
using Thorlabs.WPF.S4FC.Common;
using Thorlabs.WPF.S4FC.DataServices;
using Thorlabs.WPF.S4FC.MessengerArgs;
using Thorlabs.WPF.S4FC.Model;
using Thorlabs.WPF.SharedLibrary;
using Thorlabs.WPF.SharedLibrary.DataServices;
using Thorlabs.WPF.SharedLibrary.Logger;
using Thorlabs.WPF.SharedLibrary.MessengerArgs;
using Thorlabs.WPF.SharedLibrary.PoolingService;
using System.Windows.Input;

#endregion


namespace Thorlabs.WPF.S4FC.ViewModel
{
    public class SettingsViewModel : ViewModelBase
    {
        private S4FCDataService _dataService;
        private IPoolingService _poolingService;
        private IMessenger _messenger;

        private bool _isConnected;
        private bool _isAdjustCurrent;
        private bool _isEnableBlinking;
        private bool _isAutoLock;
        private bool _isStartSaved;
        private bool _isFromThreshold;
        
        private string _firmware;
        private string _friendlyName;
        private string _serialNumber;
        private int _intensity;
        private double _outputLimit;

        /// <summary>
        /// Kept in the static S4FCSpecs rather than a field, and saved as its integer value under
        /// the appSettings key "SequenceStepInterval", which must already exist in the config.
        /// </summary>
        public Interval SequenceStepInterval
        {
            get { return S4FCSpecs.SequenceStepInterval; }
            set
            {
                if (value == S4FCSpecs.SequenceStepInterval)
                    return;
                S4FCSpecs.SequenceStepInterval = value;

                System.Configuration.Configuration config = ThorlabsProduct.PersonalizationConfig;
                config.AppSettings.Settings["SequenceStepInterval"].Value = ((int)S4FCSpecs.SequenceStepInterval).ToString();
                config.Save();

                RaisePropertyChanged(nameof(SequenceStepInterval));
            }
        }

        public bool IsConnected
        {
            get { return _isConnected; }
            set
            {
                if (value == _isConnected)
                    return;
                _isConnected = value;

                RaisePropertyChanged(nameof(IsConnected));
            }
        }

        /// <summary>
        /// Switching units also converts the stored setpoint with the calibration report, so the
        /// device keeps the same output expressed in the new unit. ApplySettingsArgs then tells
        /// listeners to reapply settings; this setter raises no change notice of its own.
        /// </summary>
        public bool IsAdjustCurrent
        {
            get { return _isAdjustCurrent; }
            set
            {
                if (value == _isAdjustCurrent)
                    return;
                _isAdjustCurrent = value;

                Controls_Data controlsData = _dataService.ControlsData.Clone(); ;
                System_Calibration_Specs_Data calSpecs = _dataService.GetReport<System_Calibration_Specs_Data>(38);
                controlsData.AdjustCurrent = _isAdjustCurrent;
                float setpoint = controlsData.LD_Output_SetPoint;
                // When switching to current the setpoint is read as power and converted to
                // current, and the reverse when switching back.
                controlsData.LD_Output_SetPoint = _isAdjustCurrent ? calSpecs.ConvertPowerToCurrent(setpoint) : calSpecs.ConvertCurrentToPower(setpoint);
                _dataService.SetReport<Controls_Data>(controlsData);
                S4FCSpecs.AdjustCurrentNotMW = _isAdjustCurrent;

                _messenger.Send<ApplySettingsArgs>(new ApplySettingsArgs());
            }
        }

        public bool IsEnableBlinking
        {
            get { return _isEnableBlinking; }
            set
            {
                if (value == _isEnableBlinking)
                    return;
                _isEnableBlinking = value;

                // A clone is changed rather than the cached report, and the whole report is sent
                // with only IsBlinkingEnabled differing.
                Controls_Data controlsData = _dataService.ControlsData.Clone();
                controlsData.IsBlinkingEnabled = _isEnableBlinking;
                _dataService.SetReport<Controls_Data>(controlsData);
            }
        }

        public bool IsAutoLock
        {
            get { return _isAutoLock; }
            set
            {
                if (value == _isAutoLock)
                    return;
                _isAutoLock = value;

                Controls_Data controlsData = _dataService.ControlsData.Clone();
                controlsData.IsAutoLockEnabled = _isAutoLock;
                _dataService.SetReport<Controls_Data>(controlsData);
            }
        }

        public bool IsStartSaved
        {
            get { return _isStartSaved; }
            set
            {
                if (value == _isStartSaved)
                    return;
                _isStartSaved = value;

                Controls_Data controlsData = _dataService.ControlsData.Clone();
                controlsData.IsStartFromLast = _isStartSaved;
                _dataService.SetReport<Controls_Data>(controlsData);
            }
        }

        public bool IsFromThreshold
        {
            get { return _isFromThreshold; }
            set
            {
                if (value == _isFromThreshold)
                    return;

                _isFromThreshold = value;
            
                // GetControlsData re-reads the report here, unlike the cached ControlsData used by
                // the other toggles.
                Controls_Data controlsData = _dataService.GetControlsData().Clone();
                controlsData.MWAdjustMode = _isFromThreshold;
                _dataService.SetReport<Controls_Data>(controlsData);

                // _isFromThreshold is already true here, so the OutputLimit setter's own threshold
                // check sees the new mode. For example, with threshold 30 and limit 20 the limit
                // is raised to 30 and a second report is sent; a limit of 0 ("Not Set") is left
                // alone.
                if (_isFromThreshold && S4FCSpecs.CurrentThreshold > _outputLimit && _outputLimit > 0)
                {
                    OutputLimit = S4FCSpecs.CurrentThreshold.ToString();
                }

                _messenger.Send<ChangeRangesArgs>(new ChangeRangesArgs());
            }
        }

        public string Firmware
        {
            get { return _firmware; }
        }

        public string FriendlyName
        {
            get { return _friendlyName; }
            set
            {
                if (value == _friendlyName)
                    return;
                _friendlyName = value;

                Device_Info_V2_Data deviceInfoData = _dataService.DeviceInfoData.Clone();
                deviceInfoData.FriendlyName = _friendlyName;
                _dataService.SetReport<Device_Info_V2_Data>(deviceInfoData);
            }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
        }

        /// <summary>
        /// Parsed and clamped to 0..15: "20" stores 15, "-3" stores 0, and text that is not an
        /// integer is ignored.
        /// </summary>
        public string Intensity
        {
            get { return _intensity.ToString(); }
            set
            {
                int i;
                if (!int.TryParse(value, out i))
                    return;

                // The equality test runs before clamping, so "20" while 15 is stored still passes
                // and resends 15.
                if (i == _intensity)
                    return;

                if (i > 15)
                {
                    _intensity = 15;
                }
                else if (i < 0)
                {
                    _intensity = 0;
                }
                else
                {
                    _intensity = i;
                }

                Controls_Data controlsData = _dataService.ControlsData.Clone();
                controlsData.DisplayIntensity = _intensity;
                _dataService.SetReport<Controls_Data>(controlsData);
            }
        }

        public string OutputLimit
        {
            // If the output limit is 0 or not set, send "Not Set" to the TextBox.
            get
            {
                string outputLimitStr;
                // Written as !(x > 0) so that zero, negative values and NaN all show "Not Set".
                if (!(_outputLimit > 0))
                    outputLimitStr = "Not Set";
                else
                    outputLimitStr = _outputLimit.ToString();
                return outputLimitStr;
            }
            set
            {
                double limit;
                if (!double.TryParse(value, out limit))
                {
                    return;
                }

                // The stored value is compared after rounding to two decimals, because only
                // rounded values are kept.
                if (limit == Math.Round(_outputLimit, 2))
                    return;

                // Values above MaxCurrent or not positive become 0, which the getter shows as "Not
                // Set". In threshold mode, a positive value below CurrentThreshold is raised to
                // the threshold; for example, threshold 25 and input "12" store 25.
                if (limit > S4FCSpecs.MaxCurrent || limit <= 0)
                {
                    // Clear the setting to "Not Set"
                    limit = 0;
                }
                else if (limit > 0 && limit < S4FCSpecs.CurrentThreshold && this.IsFromThreshold)
                {
                    limit = S4FCSpecs.CurrentThreshold;
                }

                // Rounded to two decimals, so "12.346" is stored as 12.35 and sent to the device
                // as a float.
                _outputLimit = Math.Round(limit, 2);

                Controls_Data controlsData = _dataService.GetControlsData().Clone();
                controlsData.User_Current_Limit = (float)_outputLimit;
                _dataService.SetReport<Controls_Data>(controlsData);

                // Raised even when the input was changed by the rules above, so the box shows the
                // value actually stored or "Not Set".
                RaisePropertyChanged("OutputLimit"); // Trigger update here.

                // ChangeRangesArgs is sent because the limit bounds the ranges that other views
                // offer.
                _messenger.Send<ChangeRangesArgs>(new ChangeRangesArgs());
            }
        }

        public ICommand RestoreCommand { get; private set; }


        public SettingsViewModel(UnityServiceLocator localServiceLocator)
        {
            // The "as" cast gives null if the registered DataService is not an S4FCDataService.
            _dataService = localServiceLocator.GetInstance<DataService>() as S4FCDataService;
            _poolingService = localServiceLocator.GetInstance<IPoolingService>();
            _messenger = localServiceLocator.GetInstance<IMessenger>();

            RestoreCommand = new RelayCommand(OnRestore);
        }

        public void Initialization()
        {
            // When disconnected it stops after updating IsConnected, so the other fields keep
            // whatever they held before.
            IsConnected = _dataService.IsConnected;
            if (!_isConnected) return;

            Device_Info_V2_Data deviceInfoData;
            Controls_Data controlsData;
            try
            {
                // These calls refresh the reports from the device, and the cached DeviceInfoData
                // and ControlsData are read below. A failure is logged and reported as a dropped
                // connection with a warning.
                _dataService.GetControlsData();
                _dataService.GetDeviceInfoData();
            }
            catch ( Exception e)
            {
                LogHelper.Error($"Failed to initialize settings view. Error: {e.ToString()}");
                _messenger.Send<ConnectionDropedArgs>(new ConnectionDropedArgs() { IsShowWarning = true });
                return;
            }
            deviceInfoData = _dataService.DeviceInfoData;
            controlsData = _dataService.ControlsData;

            // Backing fields are set directly so the setters' report writes and messages do not
            // fire while loading.
            _isAdjustCurrent = controlsData.AdjustCurrent;
            _isEnableBlinking = controlsData.IsBlinkingEnabled;
            _isAutoLock = controlsData.IsAutoLockEnabled;
            _isStartSaved = controlsData.IsStartFromLast;
            _isFromThreshold = controlsData.MWAdjustMode;

            _firmware = deviceInfoData.FirmwareVersion;
            _friendlyName = deviceInfoData.FriendlyName;
            _serialNumber = deviceInfoData.SerialNumber;
            _intensity = controlsData.DisplayIntensity;
            // Rounded like the setter, so a later entry of the same value hits its equality check
            // and is not resent.
            _outputLimit = Math.Round(controlsData.User_Current_Limit, 2);

            RaisePropertyChanged("IsAdjustCurrent");
            RaisePropertyChanged("IsEnableBlinking");
            RaisePropertyChanged("IsAutoLock");
            RaisePropertyChanged("IsStartSaved");
            RaisePropertyChanged("IsFromThreshold");

            RaisePropertyChanged("Firmware");
            RaisePropertyChanged("FriendlyName");
            RaisePropertyChanged("SerialNumber");
            RaisePropertyChanged("Intensity");

            RaisePropertyChanged("OutputLimit");
        }

        /// <summary>
        /// Sends the controls report with RestoreDefaults set, reloads the panel from the device
        /// through Initialization, then notifies listeners to reapply settings.
        /// </summary>
        private void OnRestore()
        {
            Controls_Data controlsData = _dataService.ControlsData.Clone();
            controlsData.RestoreDefaults = true;
            _dataService.SetReport<Controls_Data>(controlsData);

            Initialization();

            _messenger.Send<ApplySettingsArgs>(new ApplySettingsArgs());
        }
    }
}
