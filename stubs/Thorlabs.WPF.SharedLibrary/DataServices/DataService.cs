// Stand-in for the shared library's device data service (Thorlabs.WPF.SharedLibrary.DataServices):
// the native command interface, and a base class that opens a port and runs the device commands
// one at a time on its own worker thread.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using Thorlabs.WPF.SharedLibrary.DeviceDataService;

namespace Thorlabs.WPF.SharedLibrary.DataServices
{
    /// <summary>The transport calls of a device's native command library.</summary>
    public interface IGenericDeviceCommandProvider
    {
        int List(byte[] b, int var);

        int Open(string serialNo, int nBaud, int timeout);

        int Close(int hdl);

        int Read(int hdl, byte[] b, int limit);

        int Write(int hdl, byte[] b, int size);

        int Get(int hdl, string str, byte[] b);

        int Purge(int hdl, int flag);
    }

    public class DeviceException : Exception
    {
        public DeviceException(string message) : base(message)
        {
        }
    }

    /// <summary>One queued device call; WaitResult blocks until the worker has run it.</summary>
    public class ExecutionObject
    {
        private readonly Func<object> func;
        private readonly ManualResetEvent done = new ManualResetEvent(false);
        private object result;
        private Exception error;

        public ExecutionObject(Func<object> func)
        {
            this.func = func;
        }

        internal void Execute()
        {
            try
            {
                result = func();
            }
            catch (Exception e)
            {
                error = e;
            }
            finally
            {
                done.Set();
            }
        }

        /// <summary>Returns the call's result, or throws the exception the call threw.</summary>
        public object WaitResult()
        {
            done.WaitOne();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }
    }

    /// <summary>
    /// Subclasses enqueue ExecutionObjects on SerialQueue and signal _autoResetEve; the worker
    /// thread runs them in order.
    /// </summary>
    public abstract class DataService : IDataService, IDisposable
    {
        private const int BaudRate = 115200;
        private const int OpenTimeout = 3;

        protected IGenericDeviceCommandProvider commandProvider;
        protected int _deviceHandle = -1;
        protected ConcurrentQueue<ExecutionObject> SerialQueue = new ConcurrentQueue<ExecutionObject>();
        protected AutoResetEvent _autoResetEve = new AutoResetEvent(false);

        private readonly Thread worker;
        private volatile bool disposed;

        protected DataService(IGenericDeviceCommandProvider commandProvider)
        {
            this.commandProvider = commandProvider;
            worker = new Thread(RunQueue) { IsBackground = true, Name = GetType().Name };
            worker.Start();
        }

        public bool IsConnected { get; protected set; }

        public string SerialNO { get; protected set; }

        /// <summary>The native list, split on commas: port, description, port, description…</summary>
        public List<string> GetPorts()
        {
            var buffer = new byte[256];
            if (commandProvider.List(buffer, buffer.Length) < 0)
                return new List<string>();
            var text = Decode(buffer);
            return text.Length == 0 ? new List<string>() : text.Split(',').ToList();
        }

        public bool TryOpenDevice(string port, out string error)
        {
            error = null;
            if (IsConnected)
                TryCloseDevice();
            int handle;
            try
            {
                handle = (int)Run(() => commandProvider.Open(port, BaudRate, OpenTimeout));
            }
            catch (Exception e)
            {
                error = e.Message;
                return false;
            }
            if (handle < 0)
            {
                error = "Failed to open " + port;
                return false;
            }
            _deviceHandle = handle;
            SerialNO = port;
            IsConnected = true;
            return true;
        }

        /// <summary>Writes a text command such as "*idn?\r" and returns the reply, or null.</summary>
        public string TryGetDeviceValue(string command)
        {
            if (!IsConnected || _deviceHandle < 0)
                return null;
            var handle = _deviceHandle;
            try
            {
                return (string)Run(() =>
                {
                    var bytes = Encoding.ASCII.GetBytes(command);
                    if (commandProvider.Write(handle, bytes, bytes.Length) < 0)
                        return null;
                    var buffer = new byte[256];
                    if (commandProvider.Read(handle, buffer, buffer.Length) < 0)
                        return null;
                    var reply = Decode(buffer).Trim();
                    return reply.Length == 0 ? null : reply;
                });
            }
            catch
            {
                return null;
            }
        }

        public void TryCloseDevice()
        {
            var handle = _deviceHandle;
            IsConnected = false;
            _deviceHandle = -1;
            SerialNO = null;
            if (handle < 0)
                return;
            try
            {
                Run(() => commandProvider.Close(handle));
            }
            catch
            {
            }
        }

        public virtual void Dispose()
        {
            TryCloseDevice();
            disposed = true;
            _autoResetEve.Set();
        }

        /// <summary>Runs a call on the worker, after the calls queued before it.</summary>
        private object Run(Func<object> func)
        {
            var item = new ExecutionObject(func);
            if (Thread.CurrentThread == worker || disposed)
                item.Execute();
            else
            {
                SerialQueue.Enqueue(item);
                _autoResetEve.Set();
            }
            return item.WaitResult();
        }

        private void RunQueue()
        {
            while (!disposed)
            {
                _autoResetEve.WaitOne();
                ExecutionObject item;
                while (SerialQueue.TryDequeue(out item))
                    item.Execute();
            }
        }

        private static string Decode(byte[] buffer)
        {
            var text = Encoding.UTF8.GetString(buffer);
            var end = text.IndexOf('\0');
            return end < 0 ? text : text.Substring(0, end);
        }
    }
}
