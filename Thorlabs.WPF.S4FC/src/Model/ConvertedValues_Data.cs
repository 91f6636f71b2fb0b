using System.Runtime.InteropServices;

namespace Thorlabs.WPF.S4FC.Model
{
    /// <summary>
    /// Input report 0x02: measured laser current (mA), output power (mW) and TEC temperature (C).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ConvertedValues_Data
    {
        public byte ReportID;

        public float LDMON_mA;
        public float PDMON_mW;
        public float TEC_TEMP;
    };
}
