/*
 * Lays out a packed report as one report id byte followed by three fixed-width ANSI strings, 1 +
 * 16 + 16 + 31 = 64 bytes, so marshalling maps it straight onto the report buffer.
 */
using System.Runtime.InteropServices;

namespace Thorlabs.WPF.S4FC.Model
{
    /// <summary>
    /// Report 0x19: device information; only the friendly name is written.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct Device_Info_V2_Data
    {
        public byte ReportID;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string FirmwareVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string SerialNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
        public string FriendlyName;

        /// <summary>
        /// Returning this gives a copy, since the struct is a value type.
        /// </summary>
        public Device_Info_V2_Data Clone()
        {
            return this;
        }
    };
}
