/*
 * Data service for an S4FC unit that turns the raw functions of S4FCCommandProvider into typed
 * getters and setters. Most device calls are wrapped in an ExecutionObject and put on the
 * inherited SerialQueue: reads block until their result is ready, while writes return at once.
 * Whole-report reads lazily fetch and cache the input and output report lengths, and store their
 * latest result in the public report fields. Typed reads throw DeviceException on a negative
 * status, whereas setter failures are never reported to the caller.
 */
using System;
using System.Runtime.InteropServices;
using Thorlabs.WPF.S4FC.Model;
using Thorlabs.WPF.SharedLibrary.Common;
using Thorlabs.WPF.SharedLibrary.DataServices;

namespace Thorlabs.WPF.S4FC.DataServices
{
    public class S4FCDataService : DataService
    {
        //input/output report length
        int _inputReportLength;
        /// <summary>
        /// Both lengths start at 0, meaning unknown, and are filled on first use by SetReport,
        /// GetReport&lt;T&gt; or GetReport(); once positive they are not queried again.
        /// </summary>
        int _outputReportLength;

        //storage feedback data
        public Controls_Data ControlsData;

        /// <summary>
        /// These report snapshots are overwritten by each matching getter and by GetReport(), so
        /// each holds the most recent report of its type read through this service.
        /// </summary>
        public Device_Info_V2_Data DeviceInfoData;

        public ConvertedValues_Data ConvertedValuesData;

        public Reading_Data ReadingData;

        //constructor
        public S4FCDataService(IGenericDeviceCommandProvider i) : base(i)
        {
        }


        /// <summary>
        /// If the output length is unknown it is fetched synchronously first, and when that fetch
        /// fails the report is dropped without error. The write itself is queued with invokeAsync,
        /// so its status is never seen.
        /// </summary>
        public void SetReport<T>(T report)
        {
            // _outputReportLength is passed by ref inside the lambda, so the queued call writes
            // the cached field directly. The query runs only while the cached value is still 0 or
            // negative.
            if (_outputReportLength <= 0 &&
                (int)invoke(() => S4FCCommandProvider.GetOutputReportLength(commandProvider, _deviceHandle, ref _outputReportLength)) < 0)
                return;

            invokeAsync(() => S4FCCommandProvider.SetReport(commandProvider, _deviceHandle, _outputReportLength, report));
        }


        public T GetReport<T>(byte reportId)
        {
            T report = default(T);
            // Same lazy length lookup as SetReport, but here a failed query throws instead of
            // silently giving up.
            if (_inputReportLength <= 0 &&
                (int)invoke(() => S4FCCommandProvider.GetInputReportLength(commandProvider, _deviceHandle, ref _inputReportLength)) < 0)
                throw new DeviceException("GetValueFailed");


            // Both failure paths throw rather than returning default(T), so a returned report
            // always comes from a successful read.
            if ((int)invoke(() => S4FCCommandProvider.GetReport(commandProvider, _deviceHandle, reportId, _inputReportLength, ref report)) < 0)

                throw new DeviceException("GetValueFailed");

            return report;
        }


        //get status values
        public Reading_Data GetReadingData()
        {
            // 0x01, 0x0D and 0x02 are also the IDs that GetReport() dispatches on, so either path
            // keeps the same field up to date.
            ReadingData = GetReport<Reading_Data>(0x01);
            return ReadingData;
        }
        //get control values
        public Controls_Data GetControlsData()
        {
            ControlsData = GetReport<Controls_Data>(0x0D);
            return ControlsData;
        }
        //get converted values
        public ConvertedValues_Data GetConvertedValuesData()
        {
            ConvertedValuesData = GetReport<ConvertedValues_Data>(0x02);
            return ConvertedValuesData;
        }

        public Device_Info_V2_Data GetDeviceInfoData()
        {
            // 0x19 has no branch in GetReport(), so DeviceInfoData changes only through this call.
            DeviceInfoData = GetReport<Device_Info_V2_Data>(0x19);
            return DeviceInfoData;
        }

        /// <summary>
        /// Reads one raw input report and decodes it by the ID in its first byte, updating the
        /// matching field and returning the boxed structure, or null for an ID it does not handle.
        /// The read calls commandProvider.Read directly rather than through the queue; only the
        /// length lookup is queued.
        /// </summary>
        public object GetReport()
        {
            // A failed length lookup returns null here instead of throwing.
            if (_inputReportLength <= 0 &&
                (int)invoke(() => S4FCCommandProvider.GetInputReportLength(commandProvider, _deviceHandle, ref _inputReportLength)) < 0)
                return null;

            byte[] buf = new byte[_inputReportLength];
            // The buffer is pinned so its address stays fixed while the pointer from
            // AddrOfPinnedObject is passed to PtrToStructure.
            GCHandle hBuf = GCHandle.Alloc(buf, GCHandleType.Pinned);
            // A status of 0 or less counts as a failed read; the pin is released before throwing
            // so the buffer is not left pinned.
            if (commandProvider.Read(_deviceHandle, buf, -_inputReportLength) <= 0)
            {
                hBuf.Free();
                throw new DeviceException("GetValueFailed");
            }

            IntPtr ptr = hBuf.AddrOfPinnedObject();
            object o = null;

            // Each structure is marshalled from the start of the buffer, so its layout includes
            // the ID byte as its first field.
            switch (buf[0])
            {
                case 0x0D: //Controls to set
                    o = Marshal.PtrToStructure(ptr, typeof(Controls_Data));
                    ControlsData = (Controls_Data)o;
                    break;
                case 0x02: //Converted Values
                    o = Marshal.PtrToStructure(ptr, typeof(ConvertedValues_Data));
                    ConvertedValuesData = (ConvertedValues_Data)o;
                    break;
                case 0x01:  //Reading Controls
                    o = Marshal.PtrToStructure(ptr, typeof(Reading_Data));
                    ReadingData = (Reading_Data)o;
                    break;
                // For 0x40 the whole Reading_Controls_Data is returned, but only its
                // IsLaserEnabled flag is copied into ControlsData; the other fields of
                // ControlsData keep their last values.
                case 0x40: //DeviceValues
                    o = Marshal.PtrToStructure(ptr, typeof(Reading_Controls_Data));
                    Reading_Controls_Data values = (Reading_Controls_Data)o;
                    ControlsData.IsLaserEnabled = values.ControlsData.IsLaserEnabled;
                    break;
            }

            // Freed on every path that gets past the read, including unknown IDs where o stays
            // null.
            hBuf.Free();

            return o;
        }


        //flush lib buffer
        public void Purge()
        {
            // Goes through the blocking invoke, so it returns only after the purge has run, or at
            // once when disconnected; its status is ignored.
            invoke(() => commandProvider.Purge(_deviceHandle, 0x01));    //1: purge in buffer
        }


        //invoke
        object invoke(Func<object> func)
        {
            // Runs func on the service queue and blocks for its result. When disconnected or
            // without a valid handle, it returns a boxed -1 without queueing, which the callers'
            // (int) cast and < 0 test handle like a native failure.
            ExecutionObject execObj = new ExecutionObject(func);
            if (!IsConnected || _deviceHandle < 0)
                return -1;

            // Enqueue comes before Set, so whatever wakes on the event finds the item already in
            // the queue.
            SerialQueue.Enqueue(execObj);
            _autoResetEve.Set();
            // Returns whatever func returned, boxed; callers unbox it as int, so func must return
            // an int.
            return execObj.WaitResult();
        }

        void invokeAsync(Func<object> func)
        {
            // Queues like invoke but returns immediately: func's result and any failure are
            // discarded, and when disconnected the call is dropped without notice.
            ExecutionObject execObj = new ExecutionObject(func);
            if (!IsConnected || _deviceHandle < 0)
                return;

            SerialQueue.Enqueue(execObj);
            _autoResetEve.Set();
        }


        //set adjustmentMode
        public void SetAdjustmentMode(int mode)
        {
            // All setters below go through invokeAsync, so they do not wait for the device call to
            // run and report no error.
            invokeAsync(() => S4FCCommandProvider.SetAdjustmentMode(commandProvider, _deviceHandle, mode));
        }

        //set LD Output Set Point
        public void SetLDOutputSetPoint(double point)
        {
            invokeAsync(() => S4FCCommandProvider.SetLDOutputSetPoint(commandProvider, _deviceHandle, point));
        }
        //set Temp Set Point
        public void SetTempSetPoint(double point)
        {
            invokeAsync(() => S4FCCommandProvider.SetTempSetPoint(commandProvider, _deviceHandle, point));
        }
        //set LD Standby Enable
        public void SetEnable(bool state)
        {
            invokeAsync(() => S4FCCommandProvider.SetEnable(commandProvider, _deviceHandle, state));
        }
        //set User Current Limit
        public void SetUserCurrentLimit(double limit)
        {
            invokeAsync(() => S4FCCommandProvider.SetUserCurrentLimit(commandProvider, _deviceHandle, limit));
        }
        //SetStartFromLast
        public void SetStartFromLast(bool state)
        {
            invokeAsync(() => S4FCCommandProvider.SetStartFromLast(commandProvider, _deviceHandle, state));
        }
        //set Power/Current Range
        public void SetMWRange(bool state)
        {
            invokeAsync(() => S4FCCommandProvider.SetMWRange(commandProvider, _deviceHandle, state));
        }
        //LockoutGC
        public void SetLock(bool state)
        {
            invokeAsync(() => S4FCCommandProvider.SetLock(commandProvider, _deviceHandle, state));
        }
        //EnableECHO
        public void SetECHO(bool state)
        {
            invokeAsync(() => S4FCCommandProvider.SetECHO(commandProvider, _deviceHandle, state));
        }
        //set Display Intensity
        public void SetDisplayIntensity(int intensity)
        {
            invokeAsync(() => S4FCCommandProvider.SetDisplayIntensity(commandProvider, _deviceHandle, intensity));
        }
        //set Enable Blinking
        public void SetEnableBlinking(bool state)
        {
            invokeAsync(() => S4FCCommandProvider.SetEnableBlinking(commandProvider, _deviceHandle, state));
        }
        //set Auto Lock
        public void SetAutoLock(bool state)
        {
            invokeAsync(() => S4FCCommandProvider.SetAutoLock(commandProvider, _deviceHandle, state));
        }
        //SetFriendlyName
        public void SetFriendlyName(string name)
        {
            // The string is captured by the lambda and sent when the queued call runs.
            invokeAsync(() => S4FCCommandProvider.SetFriendlyName(commandProvider, _deviceHandle, name));
        }
        //Set current adjustment not mW
        public void SetAdjustCurrentNotmW(bool state)
        {
            invokeAsync(() => S4FCCommandProvider.SetAdjustCurrentNotmW(commandProvider, _deviceHandle, state));
        }
        //Restore GC
        public void SetRestore()
        {
            invokeAsync(() => S4FCCommandProvider.SetRestore(commandProvider, _deviceHandle));
        }
        //Set Production Mode
        public void SetProductionMode(bool state)
        {
            invokeAsync(() => S4FCCommandProvider.SetPWD(commandProvider, _deviceHandle, state ? "" : ""));
        }

        //get ID
        public string GetID()
        {
            // 256-byte buffer for the native call; only the first 255 bytes are decoded as UTF-8,
            // and any unused tail comes back as NUL characters in the string.
            byte[] str = new byte[256];
            if ((int)invoke(() => S4FCCommandProvider.GetID(commandProvider, _deviceHandle, str)) < 0)
                throw new DeviceException("GetValueFailed");

            return System.Text.Encoding.UTF8.GetString(str, 0, 255);
        }
        //get Adjustment Mode
        public int GetAdjustmentMode()
        {
            // Numeric and boolean getters share one pattern: a local passed by ref in the queued
            // lambda receives the value. Because invoke blocks until the call has run, the local
            // is set when it is returned, and a negative status throws DeviceException instead.
            int mode = 0;
            if ((int)invoke(() => S4FCCommandProvider.GetAdjustmentMode(commandProvider, _deviceHandle, ref mode)) < 0)
                throw new DeviceException("GetValueFailed");

            return mode;
        }
        //Laser Diode Set Point
        public double GetLDOutputSetPoint()
        {
            double point = 0;
            if ((int)invoke(() => S4FCCommandProvider.GetLDOutputSetPoint(commandProvider, _deviceHandle, ref point)) < 0)
                throw new DeviceException("GetValueFailed");

            return point;
        }
        //get actual power
        public double GetActualPower()
        {
            double point = 0;
            if ((int)invoke(() => S4FCCommandProvider.GetActualPower(commandProvider, _deviceHandle, ref point)) < 0)
                throw new DeviceException("GetValueFailed");

            return point;
        }
        //get actual current
        public double GetActualCurrent()
        {
            double point = 0;
            if ((int)invoke(() => S4FCCommandProvider.GetActualCurrent(commandProvider, _deviceHandle, ref point)) < 0)
                throw new DeviceException("GetValueFailed");

            return point;
        }
        //Get Temp Set Point
        public double GetTempSetPoint()
        {
            double point = 0;
            if ((int)invoke(() => S4FCCommandProvider.GetTempSetPoint(commandProvider, _deviceHandle, ref point)) < 0)
                throw new DeviceException("GetValueFailed");

            return point;
        }
        //get Laser temp
        public double GetLaserTemp()
        {
            double temp = 0;
            if ((int)invoke(() => S4FCCommandProvider.GetLaserTemp(commandProvider, _deviceHandle, ref temp)) < 0)
                throw new DeviceException("GetValueFailed");

            return temp;
        }

        public bool GetLaserTempStable()
        {
            bool state = false;
            if ((int)invoke(() => S4FCCommandProvider.GetLaserTempStable(commandProvider, _deviceHandle, ref state)) < 0)
                throw new DeviceException("GetValueFailed");

            return state;
        }

        //Get TEC heatsink temp
        public double GetTECHeatsinkTemp()
        {
            double temp = 0;
            if ((int)invoke(() => S4FCCommandProvider.GetTECHeatsinkTemp(commandProvider, _deviceHandle, ref temp)) < 0)
                throw new DeviceException("GetValueFailed");

            return temp;
        }

        public double GetAbmientTemp()
        {
            double temp = 0;
            if ((int)invoke(() => S4FCCommandProvider.GetAbmientTemp(commandProvider, _deviceHandle, ref temp)) < 0)
                throw new DeviceException("GetValueFailed");

            return temp;
        }

        public bool GetInterlock()
        {
            bool state = false;
            if ((int)invoke(() => S4FCCommandProvider.GetInterlock(commandProvider, _deviceHandle, ref state)) < 0)
                throw new DeviceException("GetValueFailed");

            return state;
        }
        //get LD Standby Enable
        public bool GetEnable()
        {
            bool state = false;
            if ((int)invoke(() => S4FCCommandProvider.GetEnable(commandProvider, _deviceHandle, ref state)) < 0)
                throw new DeviceException("GetValueFailed");

            return state;
        }

        //get User Current Limit
        public double GetUserCurrentLimit()
        {
            double limit = 0;
            if ((int)invoke(() => S4FCCommandProvider.GetUserCurrentLimit(commandProvider, _deviceHandle, ref limit)) < 0)
                throw new DeviceException("GetValueFailed");

            return limit;
        }
        //get StartFromLast
        public bool GetStartFromLast()
        {
            bool state = false;
            if ((int)invoke(() => S4FCCommandProvider.GetStartFromLast(commandProvider, _deviceHandle, ref state)) < 0)
                throw new DeviceException("GetValueFailed");

            return state;
        }
        //get Power/Current Range
        public bool GetMWRange()
        {
            bool state = false;
            if ((int)invoke(() => S4FCCommandProvider.GetMWRange(commandProvider, _deviceHandle, ref state)) < 0)
                throw new DeviceException("GetValueFailed");

            return state;
        }
        //LockoutGC
        public bool GetLock()
        {
            bool state = false;
            if ((int)invoke(() => S4FCCommandProvider.GetLock(commandProvider, _deviceHandle, ref state)) < 0)
                throw new DeviceException("GetValueFailed");

            return state;
        }
        //Get EnableECHO
        public bool GetECHO()
        {
            bool state = false;
            if ((int)invoke(() => S4FCCommandProvider.GetECHO(commandProvider, _deviceHandle, ref state)) < 0)
                throw new DeviceException("GetValueFailed");

            return state;
        }
        //Get Display Intensity
        public int GetDisplayIntensity()
        {
            int intensity = 0;
            if ((int)invoke(() => S4FCCommandProvider.GetDisplayIntensity(commandProvider, _deviceHandle, ref intensity)) < 0)
                throw new DeviceException("GetValueFailed");

            return intensity;
        }
        //Get EnableBlinking
        public bool GetEnableBlinking()
        {
            bool state = false;
            if ((int)invoke(() => S4FCCommandProvider.GetEnableBlinking(commandProvider, _deviceHandle, ref state)) < 0)
                throw new DeviceException("GetValueFailed");

            return state;
        }
        //Get AutoLock
        public bool GetAutoLock()
        {
            bool state = false;
            if ((int)invoke(() => S4FCCommandProvider.GetAutoLock(commandProvider, _deviceHandle, ref state)) < 0)
                throw new DeviceException("GetValueFailed");

            return state;
        }
        //get Friendly Name
        public string GetFriendlyName()
        {
            // Same 256-byte buffer and 255-byte UTF-8 decoding as GetID; GetSerial below does the
            // same.
            byte[] name = new byte[256];
            if ((int)invoke(() => S4FCCommandProvider.GetFriendlyName(commandProvider, _deviceHandle, name)) < 0)
                throw new DeviceException("GetValueFailed");

            return System.Text.Encoding.UTF8.GetString(name, 0, 255);
        }
        //Get serial number
        public string GetSerial()
        {
            byte[] serial = new byte[256];
            if ((int)invoke(() => S4FCCommandProvider.GetSerial(commandProvider, _deviceHandle, serial)) < 0)
                throw new DeviceException("GetValueFailed");

            return System.Text.Encoding.UTF8.GetString(serial, 0, 255);
        }

        //get current adjustment not mW
        public bool GetAdjustCurrentNotmW()
        {
            // Read synchronously like the other getters, whereas SetAdjustCurrentNotmW is queued
            // without waiting.
            bool state = false;
            if ((int)invoke(() => S4FCCommandProvider.GetAdjustCurrentNotmW(commandProvider, _deviceHandle, ref state)) < 0)
                throw new DeviceException("GetValueFailed");

            return state;
        }

    }
}
