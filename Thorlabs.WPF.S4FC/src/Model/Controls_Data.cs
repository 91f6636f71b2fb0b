using System.Runtime.InteropServices;

namespace Thorlabs.WPF.S4FC.Model
{
    /// <summary>
    /// Report 0x0D: the device settings, read and written whole. LD_Output_SetPoint is in mA when
    /// AdjustCurrent is set, else in mW.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Controls_Data
    {
        public byte ReportID;

        public float TEC_SetTemp;
        public float LD_Output_SetPoint;
        /// <summary>
        /// 0 means no limit.
        /// </summary>
        public float User_Current_Limit;
        public int DisplayIntensity;

        [MarshalAs(UnmanagedType.U1)] public bool AdjustCurrent;
        [MarshalAs(UnmanagedType.U1)] public bool IsBlinkingEnabled;
        [MarshalAs(UnmanagedType.U1)] public bool IsAutoLockEnabled;
        [MarshalAs(UnmanagedType.U1)] public bool IsStartFromLast;
        /// <summary>
        /// The output ranges start at the threshold instead of 0.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)] public bool MWAdjustMode;
        [MarshalAs(UnmanagedType.U1)] public bool RestoreDefaults;
        [MarshalAs(UnmanagedType.U1)] public bool IsLaserEnabled;
        [MarshalAs(UnmanagedType.U1)] public bool IsLocked;
        [MarshalAs(UnmanagedType.U1)] public bool IsReportEnabled;

        /// <summary>
        /// A copy to change and send, leaving the stored report as it is.
        /// </summary>
        public Controls_Data Clone()
        {
            return this;
        }
    };
}
