using System.Runtime.InteropServices;

namespace Thorlabs.WPF.S4FC.Model
{
    /// <summary>
    /// Input report 0x01: status readings.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Reading_Data
    {
        public byte ReportID;

        [MarshalAs(UnmanagedType.U1)]
        public bool IsTempGood;
        /// <summary>
        /// Above 0 while the laser is enabling.
        /// </summary>
        public byte LDCountDown;
        /// <summary>
        /// 0 means no error.
        /// </summary>
        public byte ErrorCode;
    };
}
