// Stand-in for the shared library's device data service interface
// (Thorlabs.WPF.SharedLibrary.DeviceDataService.IDataService).
namespace Thorlabs.WPF.SharedLibrary.DeviceDataService
{
    public interface IDataService
    {
        string SerialNO { get; }

        bool IsConnected { get; }

        void TryCloseDevice();
    }
}
