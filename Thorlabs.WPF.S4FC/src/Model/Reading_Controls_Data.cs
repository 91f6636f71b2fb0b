/*
 * Lays out a report ID byte followed inline by the reading and controls structures, with no
 * padding between them.
 */
using System.Runtime.InteropServices;

namespace Thorlabs.WPF.S4FC.Model
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Reading_Controls_Data
    {
        public byte ReportID;

        public Reading_Data ReadingData;
        public Controls_Data ControlsData;
    };
}
