/*
 * Lists connected devices for the host and creates hosted plugin instances. Ports come from the
 * generic command provider as a comma-separated byte buffer. Every second entry is kept, and the
 * result is joined back into one comma-separated string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Thorlabs.PluginInterfaces;
using Thorlabs.WPF.S4FC.DataServices;

namespace Thorlabs.WPF.S4FC.Plugin
{
    public class S4FCPluginEntry : PluginEntry
    {
        /// <summary>
        /// Returns 1 whatever it finds; for ports A and B, devices becomes "A,B", and with none it
        /// stays empty.
        /// </summary>
        public override int GetAvailableDevices(out string devices)
        {
            var list = GetPorts();
            devices = "";
            foreach (var port in list)
            {
                devices += $"{port},";
            }
            devices = devices.TrimEnd(',');
            return 1;
        }

        public override DevicePlugin CreatePlugin()
        {
            return new S4FCPlugin(false);
        }

        private List<string> GetPorts()
        {
            var resList = new List<string>();
            string[] ports = null;
            // Any exception from the provider or decoding is swallowed, which yields an empty
            // list.
            try
            {
                byte[] ports_bytes = new byte[256];
                GenericDeviceCommandProvider.Instance.List(ports_bytes, 256);
                // Decodes the first 255 bytes as UTF-8, drops trailing NULs, and splits on commas,
                // discarding empty entries.
                ports = Encoding.UTF8.GetString(ports_bytes, 0, 255).TrimEnd('\0').Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            }
            catch { }

            if (ports == null || ports.Length == 0) return resList;
            var arr = ports.Where((result) => !result.StartsWith("\0", StringComparison.Ordinal)).ToList();

            if (arr == null) return resList;
            // Keeps the entries at even indexes, so "A,x,B,y" gives A and B.
            for (int i = 0; i < arr.Count; i += 2) resList.Add(arr[i]);

            return resList;
        }
    }
}
