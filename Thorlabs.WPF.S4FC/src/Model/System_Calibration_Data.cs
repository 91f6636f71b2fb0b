/*
 * Fixed, unpadded byte layout of a calibration report: an ID byte, then the setting and limit
 * fields.
 */
using System.Runtime.InteropServices;

namespace Thorlabs.WPF.S4FC.Model
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct System_Calibration_Data
    {
        private byte ReportID;

        private byte LD_LDO_VOLTAGE_POT;
        private byte LD_DCDC_VOLTAGE_POT;
        private byte PD_MON_VOLTAGE_POT;
        /// <summary>
        /// The only two-byte field; Pack = 1 keeps it at offset 4 with no alignment gap, so the
        /// struct is 10 bytes.
        /// </summary>
        private ushort LD_Current_Limit;
        private byte TEC_Voltage_Limit;
        private byte TEC_Cold_Current_Limit;
        private byte TEC_Hot_Current_Limit;

        private byte BitData_1;
    };
}
