/*
 * Tests for S5FCDataService, sequence Step and S5FCSDK against the serial ports the data service
 * lists. Each test instance builds a container holding a messenger and its own data service, sets
 * the static S5FCSpecs ranges and closes the device in Dispose. Unlike the constructor of the S4FC
 * tests, nothing is opened here: tests that need a device call Open, which takes the first listed
 * port, and the connection test opens ports by name. Step callbacks receive a flag that the
 * temperature step passes as true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Unity;
using Newtonsoft.Json.Linq;
using Thorlabs.WPF.S5FC.Common;
using Thorlabs.WPF.S5FC.DataServices;
using Thorlabs.WPF.S5FC.Model;
using Thorlabs.WPF.S5FC.Plugin;
using Thorlabs.WPF.SharedLibrary.DataServices;
using Xunit;

namespace Tests.S5FC
{
    /// <summary>
    /// The S5FC plug-in's jobs from their first non-WPF class, against the S7FC driver stand-in.
    /// </summary>
    public class S5FCTests : IDisposable
    {
        /// <summary>
        /// Used only by the SDK test.
        /// </summary>
        private readonly UnityServiceLocator services;
        private readonly S5FCDataService dataService;

        /// <summary>The local services S5FCSDK takes, as S5FCPlugin.InitializeService registers them.</summary>
        public S5FCTests()
        {
            var local = new UnityContainer();
            local.RegisterInstance<IMessenger>(new Messenger());
            dataService = new S5FCDataService(GenericDeviceCommandProvider.Instance);
            local.RegisterInstance<DataService>(dataService);
            services = new UnityServiceLocator(local);

            // Static specs, set per test instance; the SDK test narrows CurrentRange to 120 after
            // this.
            S5FCSpecs.TemperatureRange = new Range<double>(20, 30);
            S5FCSpecs.CurrentRange = new Range<double>(0, 200);
            S5FCSpecs.SequenceStepInterval = (Interval)10;
        }

        public void Dispose()
        {
            dataService.Dispose();
        }

        private void Open()
        {
            string error;
            // On failure the device's error text becomes the assertion message.
            Assert.True(dataService.TryOpenDevice(dataService.GetPorts()[0], out error), error);
        }

        /// <summary>
        /// ToolBarViewModel.Connect (whose Dispatcher calls Mono's WindowsBase lacks) opens the
        /// port through the data service and accepts the device when its "*idn?" answer names an
        /// SLD or SOA.
        /// </summary>
        [Fact]
        public void Connect_IdnAnswerTellsTheDevice()
        {
            string error;
            Assert.True(dataService.TryOpenDevice("COM3", out error), error);
            // The query ends in a carriage return; GetId gives the same answer padded with NUL
            // characters, trimmed here before comparing.
            var answer = dataService.TryGetDeviceValue("*idn?\r");
            Assert.Contains("sld", answer.ToLower());
            Assert.Equal(answer, dataService.GetId().TrimEnd('\0'));

            // COM4 is another device: it opens, but its answer names neither.
            Assert.True(dataService.TryOpenDevice("COM4", out error), error);
            answer = dataService.TryGetDeviceValue("*idn?\r").ToLower();
            Assert.False(answer.Contains("sld") || answer.Contains("soa"));

            // A port that is not listed fails to open and leaves the service disconnected.
            Assert.False(dataService.TryOpenDevice("COM9", out error));
            Assert.False(dataService.IsConnected);
        }

        [Fact]
        public void DataService_SetterAndGetterRoundTrip()
        {
            Open();
            dataService.SetTargetTemperature(23.5);
            Assert.Equal(23.5, dataService.GetTargetTemperature());
            dataService.TryCloseDevice();
            // After the device is closed, getters throw DeviceException.
            Assert.Throws<DeviceException>(() => dataService.GetTargetTemperature());
        }

        [Fact]
        public void Step_TemperatureStepWaitsForTheTarget()
        {
            Open();
            var step = new Step(dataService) { StepTarget = StepTarget.Temperature, TargetValue = "26.5" };
            double current = 0;
            var polls = 0;
            // The callback runs at least once with the flag true, and the step returns with the
            // actual temperature within 0.1 of 26.5.
            step.Invoke(ref current, isTemperature => { Assert.True(isTemperature); polls++; }, CancellationToken.None);
            Assert.True(Math.Abs(dataService.GetActualTemperature() - 26.5) < 0.1);
            Assert.True(polls >= 1);
        }

        [Fact]
        public void Step_CurrentRampReachesTheTarget()
        {
            Open();
            dataService.SetCurrent(0);
            var step = new Step(dataService) { StepTarget = StepTarget.Current, RampMode = RampMode.Rate, TargetValue = "5", RampValue = "100" };
            double current = 0;
            var readings = new List<double>();
            // Each reading is taken in the callback, after that tick's current is set.
            step.Invoke(ref current, isTemperature => readings.Add(dataService.GetCurrent()), CancellationToken.None);
            // 100 mA/s at 10 ms a tick is 1 mA a tick: 5 ticks, each set before it is published.
            Assert.Equal(new List<double> { 1, 2, 3, 4, 5 }, readings);
            Assert.Equal(5, current);
            Assert.Equal(5, dataService.GetCurrent());
        }

        [Fact]
        public void Step_PredictedZeroRateRampAddsNoTime()
        {
            var step = new Step(dataService) { StepTarget = StepTarget.Current, RampMode = RampMode.Rate, TargetValue = "25", RampValue = "0" };
            // With a zero rate the predicted end time stays at the 3 s start.
            var end = step.GetPredicionData(new StateData(TimeSpan.FromSeconds(3), 20, 0)).Single();
            Assert.Equal(TimeSpan.FromSeconds(3), end.Time);
        }

        [Fact]
        public void Step_CancelledRampStopsAtItsTick()
        {
            Open();
            dataService.SetCurrent(0);
            var step = new Step(dataService) { StepTarget = StepTarget.Current, TargetValue = "5", RampValue = "1" };
            double current = 0;
            var cts = new CancellationTokenSource();
            // The callback cancels on its first call; current stays 0 because the step did not
            // finish.
            var e = Assert.Throws<Exception>(() => step.Invoke(ref current, isTemperature => cts.Cancel(), cts.Token));
            Assert.Equal("SequenceCancelled", e.Message);
            // 5 mA in 1 s is 0.05 mA a tick: the second tick was set, then the step stopped.
            Assert.Equal(0.1, dataService.GetCurrent(), 6);
            Assert.Equal(0, current);
        }

        [Fact]
        public void SDK_ListsActionsAndRunsThem()
        {
            Open();
            var sdk = new S5FCSDK(services);
            // Narrowed after the SDK is built but before GetActions, and the Max below reads 120,
            // so the limits are read when GetActions runs.
            S5FCSpecs.CurrentRange = new Range<double>(0, 120);
            var actions = JArray.Parse(sdk.GetActions());
            // Eight actions, with SetCurrent at index 6.
            Assert.Equal(8, actions.Count);
            Assert.Equal("SetCurrent", (string)actions[6]["Name"]);
            Assert.Equal(120, (double)actions[6]["Parameters"][0]["Max"]);

            sdk.InvokeNonQueryAction("SetTemperature", 24);
            double value;
            sdk.InvokeQueryAction("GetTargetTemp", out value);
            Assert.Equal(24, value);

            // The lock actions throw a plain Exception for this device.
            Assert.Throws<Exception>(() => sdk.InvokeNonQueryAction("SetLock", 1));
            Assert.Throws<Exception>(() => sdk.InvokeQueryAction("GetLock", out value));
        }
    }
}
