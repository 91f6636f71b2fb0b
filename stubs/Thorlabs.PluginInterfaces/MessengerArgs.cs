// Stand-in for the plug-in host's messages (Thorlabs.PluginInterfaces.MessengerArgs), sent by the
// plug-ins on the messenger the host listens to.
namespace Thorlabs.PluginInterfaces.MessengerArgs
{
    public class DeviceDisconnectArgs
    {
        public DeviceDisconnectArgs(string serialNo)
        {
            SerialNo = serialNo;
        }

        public string SerialNo { get; private set; }
    }

    public class SaveProfileEventArgs
    {
    }

    public class LoadProfileEventArgs
    {
    }
}
