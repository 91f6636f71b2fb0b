using System.Runtime.InteropServices;

namespace Thorlabs.WPF.S4FC.Model
{
    /// <summary>
    /// Feature report 38: the laser's limits and threshold. Current and power convert along the
    /// line from zero to the threshold point and on to the maximum point.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct System_Calibration_Specs_Data
    {
        public byte ReportID;

        public float Max_Current;
        public float Max_Output_mW;
        public float Threshold_Current;
        public float Threshold_Output_mW;

        public float ConvertCurrentToPower(float current)
        {
            if (current <= Threshold_Current)
                return current * Threshold_Output_mW / Threshold_Current;
            return Threshold_Output_mW + (current - Threshold_Current) * (Max_Output_mW - Threshold_Output_mW) / (Max_Current - Threshold_Current);
        }

        public float ConvertPowerToCurrent(float power)
        {
            if (power <= Threshold_Output_mW)
                return power * Threshold_Current / Threshold_Output_mW;
            return Threshold_Current + (power - Threshold_Output_mW) * (Max_Current - Threshold_Current) / (Max_Output_mW - Threshold_Output_mW);
        }
    };
}
