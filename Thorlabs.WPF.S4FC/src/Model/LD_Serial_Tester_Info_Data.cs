/*
 * Byte layout of a report: an ID byte, then fixed 25-, 25- and 11-byte arrays, 62 bytes in all,
 * with no padding.
 */
using System.Runtime.InteropServices;

namespace Thorlabs.WPF.S4FC.Model
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LD_Serial_Tester_Info_Data
    {
        private byte ReportID;

        /// <summary>
        /// SizeConst embeds exactly 25 bytes inline when marshalled, rather than a pointer to the
        /// array.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
        private byte[] SerialNumber;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
        private byte[] Tester;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
        private byte[] TestDate;
    };
}
