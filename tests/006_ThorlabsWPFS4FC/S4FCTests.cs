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
using Thorlabs.WPF.SharedLibrary.DataServices;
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
        readonly S4FCDataService dataService = new S4FCDataService(GenericDeviceCommandProvider.Instance);

        public S4FCTests()
        {
            S4FCSpecs.AdjustCurrentNotMW = true;
            S4FCSpecs.CurrentRange = new Range<double>(0, 200);
            S4FCSpecs.PowerRange = new Range<double>(0, 50);
            S4FCSpecs.TemperatureRange = new Range<double>(20, 30);
            S4FCSpecs.SequenceStepInterval = (Interval)10;
            string error;
            Assert.True(dataService.TryOpenDevice(FirstPort(), out error), error);
            dataService.GetControlsData();
        }

        public void Dispose()
        {
            dataService.TryCloseDevice();
            dataService.Dispose();
        }

        static string FirstPort()
        {
            string devices;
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
                Assert.Equal(1, new S4FCPluginEntry().GetAvailableDevices(out devices));
                Assert.Equal("", devices);
            }
            finally
            {
                Environment.SetEnvironmentVariable("S4FC_PORTS", null);
            }
        }

        [Fact]
        public void Reports_WrittenByIdAreReadBack()
        {
            var controls = dataService.ControlsData.Clone();
            controls.TEC_SetTemp = 25.5f;
            controls.LD_Output_SetPoint = 42.25f;
            controls.DisplayIntensity = 7;
            controls.IsLocked = true;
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
            Assert.Equal("M001", dataService.DeviceInfoData.SerialNumber);
        }

        [Fact]
        public void SDK_ActionsCarryTheCalibrationLimits_AndRunOnTheDevice()
        {
            dataService.SetReport(new System_Calibration_Specs_Data { ReportID = 38, Max_Current = 150, Max_Output_mW = 40, Threshold_Current = 20, Threshold_Output_mW = 2 });
            var container = new UnityContainer();
            container.RegisterInstance<DataService>(dataService);
            container.RegisterInstance<IMessenger>(new Messenger());
            var sdk = new S4FCSDK(new UnityServiceLocator(container));

            var actions = JArray.Parse(sdk.GetActions());
            Assert.Equal(150, (double)actions.Single(a => (string)a["Name"] == "SetCurrent")["Parameters"][0]["Max"]);
            Assert.Equal(40, (double)actions.Single(a => (string)a["Name"] == "SetPower")["Parameters"][0]["Max"]);

            double value;
            sdk.InvokeNonQueryAction("SetCurrent", 80);
            sdk.InvokeQueryAction("GetTargetCurrent", out value);
            Assert.Equal(80, value);
            Assert.Throws<Exception>(() => sdk.InvokeQueryAction("GetWavelength", out value));
            Assert.Throws<Exception>(() => sdk.InvokeNonQueryAction("SetWavelength", 1));
        }

        [Fact]
        public void Step_RampsTheLaserOutputToItsTarget()
        {
            var step = new Step(dataService, new Messenger()) { StepTarget = StepTarget.LaserOutput, RampMode = RampMode.LaserOutput };
            step.RampValue = "1000";
            step.TargetValue = "50";
            var setPoints = new List<float>();
            double last = 0;

            step.Invoke(ref last, x => setPoints.Add(dataService.GetControlsData().LD_Output_SetPoint), CancellationToken.None);

            Assert.Equal(new[] { 10f, 20f, 30f, 40f, 50f }, setPoints);
            Assert.Equal(50, last);
            Assert.Equal(50f, dataService.GetControlsData().LD_Output_SetPoint);
        }

        [Fact]
        public void Step_TemperatureWaitsUntilTheDeviceReportsItGood()
        {
            var step = new Step(dataService, new Messenger()) { StepTarget = StepTarget.Temperature, TargetValue = "27" };
            double last = 0;

            step.Invoke(ref last, null, CancellationToken.None);

            Assert.Equal(27f, dataService.GetControlsData().TEC_SetTemp);
            Assert.True(dataService.GetReadingData().IsTempGood);
        }

        [Fact]
        public void Step_CancelledDuringTheRamp_StopsThere()
        {
            var step = new Step(dataService, new Messenger()) { StepTarget = StepTarget.LaserOutput, RampMode = RampMode.Time };
            step.RampValue = "1";
            step.TargetValue = "100";
            var cts = new CancellationTokenSource();
            double last = 0;
            int ticks = 0;

            var e = Assert.Throws<Exception>(() => step.Invoke(ref last, x => { if (++ticks == 2) cts.Cancel(); }, cts.Token));

            Assert.Equal("SequenceCancelled", e.Message);
            Assert.Equal(0, last);
            Assert.Equal(3f, dataService.GetControlsData().LD_Output_SetPoint);
        }
    }
}
