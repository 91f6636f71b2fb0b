/*
 * Tests for S4FCDataService, SettingsViewModel, S4FCSDK and sequence Step, run against the device
 * that S4FCPluginEntry lists first. xUnit builds a new class instance per test, so each test
 * resets the static S4FCSpecs ranges, opens that port, reads the controls once and closes the
 * device in Dispose. Tests mostly write a Clone of the last-read ControlsData with SetReport,
 * changing a few fields, and then read the reports back or let view models act on them. Services()
 * builds a container around this same data service, which SettingsViewModel and S4FCSDK use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Unity;
using Newtonsoft.Json.Linq;
using Thorlabs.WPF.S4FC.Common;
using Thorlabs.WPF.S4FC.DataServices;
using Thorlabs.WPF.S4FC.Model;
using Thorlabs.WPF.S4FC.Plugin;
using Thorlabs.WPF.S4FC.ViewModel;
using Thorlabs.WPF.SharedLibrary.DataServices;
using Thorlabs.WPF.SharedLibrary.PoolingService;
using Xunit;

namespace Tests.S4FC
{
    /// <summary>
    /// The S4FC jobs that run without WPF, on the S4FC driver stand-in. The stand-in's state is
    /// process-wide, so these tests run one at a time.
    /// </summary>
    [Collection("S4FC driver")]
    public class S4FCTests : IDisposable
    {
        /// <summary>
        /// One per test instance, so no test shares an open device with another.
        /// </summary>
        readonly S4FCDataService dataService = new S4FCDataService(GenericDeviceCommandProvider.Instance);

        public S4FCTests()
        {
            // S4FCSpecs is static and the settings test sets AdjustCurrentNotMW to false, so each
            // test starts from current mode again.
            S4FCSpecs.AdjustCurrentNotMW = true;
            S4FCSpecs.CurrentRange = new Range<double>(0, 200);
            S4FCSpecs.PowerRange = new Range<double>(0, 50);
            S4FCSpecs.TemperatureRange = new Range<double>(20, 30);
            // The ramp tests count ticks of this interval: at 10 ms a tick, a rate of 1000 per
            // second is 10 a tick.
            S4FCSpecs.SequenceStepInterval = (Interval)10;
            string error;
            // On failure the device's error text becomes the assertion message.
            Assert.True(dataService.TryOpenDevice(FirstPort(), out error), error);
            // This first read fills ControlsData, which the tests clone.
            dataService.GetControlsData();
        }

        public void Dispose()
        {
            dataService.Dispose();
        }

        UnityServiceLocator Services()
        {
            var container = new UnityContainer();
            // The view models and SDK get the device this test opened; each call builds a new
            // messenger, shared only with its pooling service.
            container.RegisterInstance<DataService>(dataService);
            var messenger = new Messenger();
            container.RegisterInstance<IMessenger>(messenger);
            container.RegisterInstance<IPoolingService>(new HIDPoolingService(messenger));
            return new UnityServiceLocator(container);
        }

        void WriteCalibration()
        {
            // Calibration points: threshold at 20 mA and 2 mW, maximum at 150 mA and 40 mW; the
            // settings and SDK tests use these numbers.
            dataService.SetReport(new System_Calibration_Specs_Data { ReportID = 38, Max_Current = 150, Max_Output_mW = 40, Threshold_Current = 20, Threshold_Output_mW = 2 });
        }

        static string FirstPort()
        {
            string devices;
            // The count is returned and the device list comes out as a comma-separated string; the
            // first entry is the port opened.
            new S4FCPluginEntry().GetAvailableDevices(out devices);
            return devices.Split(',')[0];
        }

        [Fact]
        public void GetAvailableDevices_KeepsEveryOtherEntryOfThePortList()
        {
            string devices;
            Assert.Equal(1, new S4FCPluginEntry().GetAvailableDevices(out devices));
            Assert.Equal("M00401001", devices);
        }

        [Fact]
        public void GetAvailableDevices_WithNoPorts_IsEmpty()
        {
            // An empty value would unset the variable, so the stand-in lists a lone separator.
            Environment.SetEnvironmentVariable("S4FC_PORTS", ",");
            try
            {
                string devices;
                // With no ports the count is still 1 and the list an empty string.
                Assert.Equal(1, new S4FCPluginEntry().GetAvailableDevices(out devices));
                Assert.Equal("", devices);
            }
            finally
            {
                // A null value removes the variable, so later tests see the default port list
                // again.
                Environment.SetEnvironmentVariable("S4FC_PORTS", null);
            }
        }

        /// <summary>
        /// ToolBarViewModel.Connect (whose Dispatcher Mono's WindowsBase lacks) accepts the port when
        /// the device id names an S4FC.
        /// </summary>
        [Fact]
        public void Connect_DeviceIdNamesTheS4FC()
        {
            Assert.Contains("S4FC", dataService.GetID().ToUpper());
            string error;
            // A port that is not listed fails to open, and the service reports no connection
            // afterwards, though the constructor had opened one.
            Assert.False(dataService.TryOpenDevice("M00409999", out error));
            Assert.False(dataService.IsConnected);
        }

        /// <summary>
        /// Each poll reads the next input report; the readings-and-controls report brings the laser
        /// state that the laser button wrote.
        /// </summary>
        [Fact]
        public void Polling_ReadsEachInputReport_AndTakesTheLaserStateFromIt()
        {
            // The clone keeps every other field as last read, so only these changes reach the
            // device.
            var controls = dataService.ControlsData.Clone();
            controls.AdjustCurrent = true;
            controls.LD_Output_SetPoint = 30;
            controls.IsLaserEnabled = true;
            dataService.SetReport(controls);
            Assert.True(dataService.GetEnable());

            // Four polls bring one report of each kind; the converted values show the monitor
            // current at the 30 written as set point.
            var reports = Enumerable.Range(0, 4).Select(i => dataService.GetReport()).ToList();

            Assert.Single(reports.OfType<Reading_Data>());
            Assert.Single(reports.OfType<Controls_Data>());
            Assert.Single(reports.OfType<Reading_Controls_Data>());
            Assert.Equal(30f, reports.OfType<ConvertedValues_Data>().Single().LDMON_mA);
            Assert.True(dataService.ControlsData.IsLaserEnabled);
        }

        /// <summary>
        /// Switching the settings from current to power converts the set point along the
        /// calibration; restore brings the device defaults back.
        /// </summary>
        [Fact]
        public void Settings_AdjustModeConvertsTheSetPoint_AndRestoreResets()
        {
            WriteCalibration();
            var controls = dataService.ControlsData.Clone();
            controls.AdjustCurrent = true;
            controls.LD_Output_SetPoint = 85;
            dataService.SetReport(controls);
            var settings = new SettingsViewModel(Services());
            // Initialization reads the device's state, so current mode written above shows as
            // IsAdjustCurrent.
            settings.Initialization();
            Assert.True(settings.IsAdjustCurrent);

            // Switching to power writes the set point converted along the calibration line: 2 +
            // (85 − 20) × (40 − 2) / (150 − 20) = 2 + 65 × 38 / 130 = 21 mW; it also clears the
            // static AdjustCurrentNotMW.
            settings.IsAdjustCurrent = false;

            var read = dataService.GetControlsData();
            Assert.False(read.AdjustCurrent);
            Assert.Equal(21f, read.LD_Output_SetPoint);
            Assert.False(S4FCSpecs.AdjustCurrentNotMW);

            // Restore brings current mode and a zero set point back.
            settings.RestoreCommand.Execute(null);
            Assert.True(settings.IsAdjustCurrent);
            Assert.Equal(0f, dataService.ControlsData.LD_Output_SetPoint);
        }

        /// <summary>
        /// Each setting is sent as a copy of the last polled controls, so a write holds only when the
        /// poll brings the one before it back.
        /// </summary>
        [Fact]
        public void Settings_WrittenOneAfterAnother_BothHoldAfterAPoll()
        {
            dataService.SetRestore();
            // Reading after the restore makes ControlsData match the defaults the settings start
            // from.
            dataService.GetControlsData();
            var settings = new SettingsViewModel(Services());
            settings.Initialization();

            settings.IsEnableBlinking = true;
            // Without this poll the second write would copy controls that lack the first change
            // and undo it.
            Poll();
            settings.IsAutoLock = true;
            Poll();

            Assert.True(dataService.GetEnableBlinking());
            Assert.True(dataService.GetAutoLock());
        }

        void Poll()
        {
            // A queued call waits for the write queued before it.
            dataService.GetID();
            // Four reads are one round of the four report kinds seen in the polling test.
            for (int i = 0; i < 4; i++)
                dataService.GetReport();
        }

        [Fact]
        public void Reports_WrittenByIdAreReadBack()
        {
            var controls = dataService.ControlsData.Clone();
            controls.TEC_SetTemp = 25.5f;
            controls.LD_Output_SetPoint = 42.25f;
            controls.DisplayIntensity = 7;
            controls.IsLocked = true;
            // Fields written by report id come back exactly, the floats included; the laser stays
            // off because the clone left it as read.
            dataService.SetReport(controls);
            var info = new Device_Info_V2_Data { ReportID = 0x19, FirmwareVersion = "1.2.3", SerialNumber = "M001", FriendlyName = "bench laser" };
            dataService.SetReport(info);

            var readControls = dataService.GetControlsData();
            Assert.Equal(0x0D, readControls.ReportID);
            Assert.Equal(25.5f, readControls.TEC_SetTemp);
            Assert.Equal(42.25f, readControls.LD_Output_SetPoint);
            Assert.Equal(7, readControls.DisplayIntensity);
            Assert.True(readControls.IsLocked);
            Assert.False(readControls.IsLaserEnabled);
            Assert.Equal("bench laser", dataService.GetDeviceInfoData().FriendlyName);
            // DeviceInfoData holds what GetDeviceInfoData last read.
            Assert.Equal("M001", dataService.DeviceInfoData.SerialNumber);
        }

        [Fact]
        public void SDK_ActionsCarryTheCalibrationLimits_AndRunOnTheDevice()
        {
            WriteCalibration();
            var sdk = new S4FCSDK(Services());

            var actions = JArray.Parse(sdk.GetActions());
            // Action maxima come from the calibration written above (150 mA, 40 mW), not from
            // CurrentRange 200 or PowerRange 50 set in the constructor.
            Assert.Equal(150, (double)actions.Single(a => (string)a["Name"] == "SetCurrent")["Parameters"][0]["Max"]);
            Assert.Equal(40, (double)actions.Single(a => (string)a["Name"] == "SetPower")["Parameters"][0]["Max"]);

            double value;
            sdk.InvokeNonQueryAction("SetCurrent", 80);
            sdk.InvokeQueryAction("GetTargetCurrent", out value);
            Assert.Equal(80, value);
            // Both wavelength actions throw a plain Exception.
            Assert.Throws<Exception>(() => sdk.InvokeQueryAction("GetWavelength", out value));
            Assert.Throws<Exception>(() => sdk.InvokeNonQueryAction("SetWavelength", 1));
        }

        [Fact]
        public void Step_RampsTheLaserOutputToItsTarget()
        {
            var step = new Step(dataService, new Messenger()) { StepTarget = StepTarget.LaserOutput, RampMode = RampMode.LaserOutput };
            // At 10 per tick the ramp from 0 to 50 writes five set points; the callback reads each
            // one after it is set.
            step.RampValue = "1000";
            step.TargetValue = "50";
            var setPoints = new List<float>();
            double last = 0;

            // last is passed by ref and ends at the target.
            step.Invoke(ref last, x => setPoints.Add(dataService.GetControlsData().LD_Output_SetPoint), CancellationToken.None);

            Assert.Equal(new[] { 10f, 20f, 30f, 40f, 50f }, setPoints);
            Assert.Equal(50, last);
            Assert.Equal(50f, dataService.GetControlsData().LD_Output_SetPoint);
        }

        [Fact]
        public void Step_ZeroRampRateIsRefused_SoThePredictionKeepsTheRate()
        {
            var step = new Step(dataService, new Messenger()) { StepTarget = StepTarget.LaserOutput, RampMode = RampMode.LaserOutput };
            step.TargetValue = "25";
            step.RampValue = "0";

            var end = step.GetPredicionData(new StateData(TimeSpan.Zero, 20, 10, 0)).Single();

            // The default 10 mA/s stays: 10 to 25 mA takes 1.5 s.
            Assert.Equal(TimeSpan.FromMilliseconds(1500), end.Time);
        }

        [Fact]
        public void Step_TemperatureWaitsUntilTheDeviceReportsItGood()
        {
            // No ramp is set; the temperature step gets a null callback.
            var step = new Step(dataService, new Messenger()) { StepTarget = StepTarget.Temperature, TargetValue = "27" };
            double last = 0;

            // The step returns only after the device reports the temperature good, as the check
            // below confirms.
            step.Invoke(ref last, null, CancellationToken.None);

            Assert.Equal(27f, dataService.GetControlsData().TEC_SetTemp);
            Assert.True(dataService.GetReadingData().IsTempGood);
        }

        [Fact]
        public void Step_CancelledDuringTheRamp_StopsThere()
        {
            // In time mode 100 in 1 s is 1 per tick; the callback cancels on its second call, and
            // the set point stops at 3.
            var step = new Step(dataService, new Messenger()) { StepTarget = StepTarget.LaserOutput, RampMode = RampMode.Time };
            step.RampValue = "1";
            step.TargetValue = "100";
            var cts = new CancellationTokenSource();
            double last = 0;
            int ticks = 0;

            var e = Assert.Throws<Exception>(() => step.Invoke(ref last, x => { if (++ticks == 2) cts.Cancel(); }, cts.Token));

            Assert.Equal("SequenceCancelled", e.Message);
            // A cancelled step throws "SequenceCancelled" as a plain Exception and leaves last at
            // its starting 0.
            Assert.Equal(0, last);
            Assert.Equal(3f, dataService.GetControlsData().LD_Output_SetPoint);
        }
    }
}
