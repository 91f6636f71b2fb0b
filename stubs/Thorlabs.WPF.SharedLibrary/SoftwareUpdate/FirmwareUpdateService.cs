// Stand-in for the shared library's firmware updater (Thorlabs.WPF.SharedLibrary.SoftwareUpdate),
// which talks to a device's boot loader. No boot loader is reachable here: it lists no port, opens
// nothing, reads no image and updates nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Thorlabs.WPF.SharedLibrary.SoftwareUpdate
{
    public enum FirmwareUpdateMode
    {
        NotInBootLoader,
        InBootLoader
    }

    /// <summary>Identifies a firmware image or a device: vendor, product and version.</summary>
    public class Description
    {
        public string VID { get; set; }

        public string PID { get; set; }

        public string VER { get; set; }
    }

    public class FirmwareUpdateService : IDisposable
    {
        public List<string> GetPorts()
        {
            return new List<string>();
        }

        public bool OpenDevice(string port)
        {
            return false;
        }

        public void CloseDevice()
        {
        }

        public Description GetDSCInBootLoader()
        {
            return null;
        }

        public Description LoadHex(StreamReader reader)
        {
            return null;
        }

        public bool UpdateWithHeader(CancellationToken token)
        {
            return false;
        }

        public bool UpdateWithoutHeader(CancellationToken token)
        {
            return false;
        }

        public void Dispose()
        {
        }
    }
}
