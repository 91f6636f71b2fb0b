// Stand-in for the shared library's polling services (Thorlabs.WPF.SharedLibrary.PoolingService):
// while polling, a worker thread sends GetDeviceValueArgs through the messenger at the set
// interval; when a handler reports the device gone, polling stops and ConnectionDropedArgs is sent.
using System;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using Thorlabs.WPF.SharedLibrary.MessengerArgs;

namespace Thorlabs.WPF.SharedLibrary.PoolingService
{
    public interface IPoolingService : IDisposable
    {
        void StartPooling();

        void StopPooling();

        void SetInterval(int ms);
    }

    public class PoolingService : IPoolingService
    {
        private readonly IMessenger messenger;
        private readonly object sync = new object();
        private CancellationTokenSource cts;
        private int interval;

        /// <summary>Polls at the saved PollingInterval (ms), 500 when none is saved.</summary>
        public PoolingService(IMessenger messenger) : this(messenger, SavedInterval())
        {
        }

        protected PoolingService(IMessenger messenger, int interval)
        {
            this.messenger = messenger;
            this.interval = interval;
        }

        public bool IsPooling
        {
            get { lock (sync) return cts != null; }
        }

        public void SetInterval(int ms)
        {
            interval = ms;
        }

        public void StartPooling()
        {
            lock (sync)
            {
                if (cts != null)
                    return;
                cts = new CancellationTokenSource();
                var token = cts.Token;
                new Thread(() => Poll(token)) { IsBackground = true, Name = GetType().Name }.Start();
            }
        }

        /// <summary>Cancels the poll in flight: its GetDeviceValueArgs reports IsCanceled.</summary>
        public void StopPooling()
        {
            lock (sync)
            {
                if (cts == null)
                    return;
                cts.Cancel();
                cts = null;
            }
        }

        public void Dispose()
        {
            StopPooling();
        }

        private static int SavedInterval()
        {
            int ms;
            var saved = ThorlabsProduct.PersonalizationConfig.AppSettings.Settings["PollingInterval"];
            return saved != null && int.TryParse(saved.Value, out ms) && ms > 0 ? ms : 500;
        }

        private void Poll(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                var args = new GetDeviceValueArgs(token);
                messenger.Send(args);
                if (!args.IsConnected && !token.IsCancellationRequested)
                {
                    lock (sync)
                    {
                        if (cts == null || cts.Token != token)
                            return;
                        cts.Cancel();
                        cts = null;
                    }
                    messenger.Send(new ConnectionDropedArgs { IsShowWarning = true });
                    return;
                }
                token.WaitHandle.WaitOne(interval);
            }
        }
    }

    /// <summary>Polls a HID device, whose input reports each carry one part of its state, more often.</summary>
    public class HIDPoolingService : PoolingService
    {
        public HIDPoolingService(IMessenger messenger) : base(messenger, 50)
        {
        }
    }
}
