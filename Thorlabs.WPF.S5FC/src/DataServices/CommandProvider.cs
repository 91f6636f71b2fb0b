/*
 * Declares the entry points of a native command library, all using the cdecl calling convention.
 * Every call returns an int status. Values come back through ref doubles and booleans, or through
 * byte buffers that the caller allocates and the library fills. List, Open and IsOpen work with
 * strings or a buffer. Every other entry point takes an int handle as its first argument, and
 * Close takes that same handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Thorlabs.WPF.S5FC.DataServices
{
    public class CommandProvider
    {
        /// <summary>
        /// Each method name is matched to an export of the same name, since no EntryPoint is given.
        /// The library is loaded at the first call, not at class load, so a missing DLL only shows
        /// up then as a DllNotFoundException.
        /// </summary>
        private const string LibraryPath = "S7FC_COMMAND_LIB_win32.dll";

        /// <summary>
        /// No length is passed with the buffer, so the caller must allocate b large enough for
        /// whatever the library writes.
        /// </summary>
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int List(byte[] b);

        /// <summary>
        /// With no CharSet set, string arguments use the DllImport default marshalling, which is
        /// ANSI on .NET Framework.
        /// </summary>
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Open(string b, int nBaud, int timeout);

        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int IsOpen(string serialNo);

        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Close(int hdl);

        /// <summary>
        /// The int after the buffer tells the native side how many bytes of b it may use.
        /// </summary>
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Read(int hdl, byte[] b, int limit);

        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Write(int hdl, byte[] b, int size);

        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Set(int hdl, string b, int var);

        /// <summary>
        /// As with List, the output buffer is passed without a length, so its size must cover the
        /// longest reply.
        /// </summary>
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Get(int hdl, string str, byte[] b);

        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetTimeout(int hdl, int time);

        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Purge(int hdl, int flag);

        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetTargetTemperature(int hdl, Double temp);

        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetCurrent(int hdl, Double current);

        /// <summary>
        /// A Boolean without MarshalAs is marshalled as a 4-byte Win32 BOOL; this holds here and
        /// for GetEnable's ref argument.
        /// </summary>
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetEnable(int hdl, Boolean isEnable);

        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetStep(int hdl, Double step);

        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int Save(int hdl);

        /// <summary>
        /// A ref double is passed as a pointer: its starting value goes in, and the value the
        /// library writes comes back in the caller's variable.
        /// </summary>
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetTargetTemperature(int hdl, ref Double temp);

        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetActualTemperature(int hdl, ref Double temp);

        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetCurrent(int hdl, ref Double current);

        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetPower(int hdl, ref Double power);

        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetEnable(int hdl, ref Boolean isEnable);

        /// <summary>
        /// Five numeric specs return through ref. The serial number and product name are written
        /// into two caller buffers, which the caller must decode into strings. These seven values
        /// line up, in order, with the DeviceSpecs constructor parameters.
        /// </summary>
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetSpecs(int hdl, ref Double WaveLength, ref Double POut, ref Double IOp, ref Double IMon, ref Double ITh,
            byte[] SerialNumber, byte[] Product);

        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetId(int hdl, byte[] b);

        /// <summary>
        /// GetId and GetStatus both fill a caller buffer with no length argument, like List and
        /// Get.
        /// </summary>
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetStatus(int hdl, byte[] b);
    }
}
