using System.Runtime.InteropServices;

namespace Thorlabs.WPF.S4FC.Model
{
    /// <summary>
    /// Pack = 1 packs the floats right after the report ID with no alignment padding, making 1 + 6
    /// × 4 = 25 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LD_Test_Data
    {
        private byte ReportID;

        private float FiberOutputPower_Pop_mW;  // Unit = mW.
        private float OperatingCurrent_Iop_mA;  // Unit = mA.
        private float OperatingVoltage_Vop_V;   // Unit = V.
        private float MonitorCurrent_Imon_mA;   // Unit = mA.
        private float ThresholdCurrent_Ith_mA;  // Unit = mA.
        private float SlopeEfficiency_WA;        // Unit = W/A.
    };
}
