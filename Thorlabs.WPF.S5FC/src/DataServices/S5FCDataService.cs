/*
 * Wraps the device command extensions in a per-device service that runs every command through a
 * serial queue inherited from DataService, using the stored _deviceHandle. Set methods and Save
 * only enqueue their work and return at once, so their status is discarded. Get methods enqueue
 * the same way but block until the queued call yields its int status. They turn any negative
 * status into a DeviceException, including the -1 reported for a disconnected device or a negative
 * handle. Text results come back through 256-byte buffers decoded as UTF-8.
 */
using System;
using System.Text;
using Thorlabs.WPF.SharedLibrary.Common;
using Thorlabs.WPF.SharedLibrary.DataServices;

namespace Thorlabs.WPF.S5FC.DataServices
{
    public class S5FCDataService : DataService
    {
        public S5FCDataService(IGenericDeviceCommandProvider i)
            :base(i)
        {

        }
        public void SetTargetTemperature(Double temp)
        {
            invokeAsync(() => { return commandProvider.SetTargetTemperature(_deviceHandle, temp); });
        }
        public void SetCurrent(Double current)
        {
            invokeAsync(() => { return commandProvider.SetCurrent(_deviceHandle, current); });
        }
        public void SetEnable(Boolean isEnable)
        {
            invokeAsync(() => { return commandProvider.SetEnable(_deviceHandle, isEnable); });
        }
        public void SetStep(Double step)
        {
            invokeAsync(() => { return commandProvider.SetStep(_deviceHandle, step); });
        }

        public void Save()
        {
            invokeAsync(() => { return commandProvider.Save(_deviceHandle); });
        }

        public double GetTargetTemperature()
        {
            Double temp = 0.0;
            // The lambda captures temp, so the ref write made when the queued call runs lands in
            // this local before invoke returns its status.
            if (invoke(() => { return commandProvider.GetTargetTemperature(_deviceHandle, ref temp); }) < 0)
                throw new DeviceException("GetValueFailed");
            return temp;
        }

        public double GetActualTemperature()
        {
            Double temp = 0.0;
            if (invoke(() => { return commandProvider.GetActualTemperature(_deviceHandle, ref temp); }) < 0)
                throw new DeviceException("GetValueFailed");
            return temp;
        }

        public double GetCurrent()
        {
            Double current = 0.0;
            if (invoke(() => { return commandProvider.GetCurrent(_deviceHandle, ref current); }) < 0)
                throw new DeviceException("GetValueFailed");
            return current;
        }

        public Double GetPower()
        {
            Double power = -1.0;
            if (invoke(() => { return commandProvider.GetPower(_deviceHandle, ref power); }) < 0)
                throw new DeviceException("GetValueFailed");
            return power;
        }

        public Boolean GetEnable()
        {
            Boolean isEnable = false;
            if (invoke(() => { return commandProvider.GetEnable(_deviceHandle, ref isEnable); }) < 0)
                throw new DeviceException("GetValueFailed");
            return isEnable;
        }

        public S5FC.Common.DeviceSpecs GetSpecs()
        {
            Double WaveLength = 0.0;
            Double POut = 0.0;
            Double IOp = 0.0;
            Double IMon = 0.0;
            Double ITh = 0.0;
            byte[] serialNumber = new byte[256];
            byte[] product = new byte[256];
            if (invoke(() => { return commandProvider.GetSpecs(_deviceHandle, ref WaveLength, ref POut, ref IOp, ref IMon, ref ITh, serialNumber, product); }) < 0)
                throw new DeviceException("GetValueFailed");

            // Only the first 255 of the 256 bytes are decoded, and unused zero bytes become NUL
            // characters in the strings instead of being trimmed.
            return new Common.DeviceSpecs(WaveLength, POut, IOp, IMon, ITh, Encoding.UTF8.GetString(serialNumber, 0, 255), Encoding.UTF8.GetString(product, 0, 255));
        }

        public string GetId()
        {
            byte[] b = new byte[256];
            // Unlike the other getters, the ID is read with the generic Get call, which sends the
            // SCPI identification query ended by a carriage return.
            if (invoke(() => { return commandProvider.Get(_deviceHandle, "*idn?\r", b); }) < 0)
                throw new DeviceException("GetValueFailed");

            return Encoding.UTF8.GetString(b, 0, 255);
        }

        public string GetStatus()
        {
            byte[] b = new byte[256];
            if (invoke(() => { return commandProvider.GetStatus(_deviceHandle, b); }) < 0)
                throw new DeviceException("GetValueFailed");

            return Encoding.UTF8.GetString(b, 0, 255);
        }

        /// <summary>
        /// This is the blocking path. It returns -1 without queuing when the device is disconnected
        /// or the handle is negative. Otherwise it enqueues the work, signals _autoResetEve for
        /// whatever waits on it, and casts the object result to int, so func must return a boxed
        /// int.
        /// </summary>
        private int invoke(Func<Object> func)
        {
            ExecutionObject cmdExe = new ExecutionObject(func);
            if (!IsConnected || _deviceHandle < 0) return -1;
            SerialQueue.Enqueue(cmdExe);
            _autoResetEve.Set();
            return (int)cmdExe.WaitResult();
        }
        private void invokeAsync(Func<Object> func)
        {
            ExecutionObject cmdExe = new ExecutionObject(func);
            // Commands issued while disconnected are dropped silently, with no status reported.
            if (!IsConnected || _deviceHandle < 0) return ;
            SerialQueue.Enqueue(cmdExe);
            _autoResetEve.Set();
        }

    }
}
