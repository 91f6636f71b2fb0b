// Stand-in for the shared library's messages (Thorlabs.WPF.SharedLibrary.MessengerArgs), sent
// between the plug-ins' view models and the polling service.
using System.Threading;

namespace Thorlabs.WPF.SharedLibrary.MessengerArgs
{
    public class StatusMessageArgs
    {
        public StatusMessageArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }

    public class ConnectionDropedArgs
    {
        public bool IsShowWarning { get; set; }
    }

    public class DeviceConnectedArgs
    {
        public bool IsConnected { get; set; }
    }

    public class DeviceConnectingArgs
    {
        public bool IsConnecting { get; set; }
    }

    /// <summary>One poll. A handler that loses the device sets IsConnected to false.</summary>
    public class GetDeviceValueArgs
    {
        private readonly CancellationToken token;

        public GetDeviceValueArgs(CancellationToken token)
        {
            this.token = token;
        }

        public bool IsCanceled
        {
            get { return token.IsCancellationRequested; }
        }

        public bool IsConnected { get; set; } = true;
    }

    /// <summary>The laser state read from the device's latest report.</summary>
    public class GetReportArgs
    {
        public bool IsLaserEnabled { get; set; }

        public bool IsEnabling { get; set; }
    }
}
