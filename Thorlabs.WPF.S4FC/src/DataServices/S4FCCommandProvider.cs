/*
 * Extension methods on IGenericDeviceCommandProvider that forward each S4FC device operation to a
 * static CommandProvider function, passing the device handle hdl with every call. Each method
 * returns an int status, and the callers in S4FCDataService treat a negative value as failure.
 * Scalar reads come back through ref parameters, and text reads fill byte arrays supplied and
 * owned by the caller. GetReport and SetReport move a whole report structure of type T through a
 * temporary unmanaged buffer sized by reportLength, which callers first obtain from
 * GetInputReportLength or GetOutputReportLength.
 */
using System;
using System.Runtime.InteropServices;
using Thorlabs.WPF.SharedLibrary.Common;
using Thorlabs.WPF.SharedLibrary.DataServices;

namespace Thorlabs.WPF.S4FC.DataServices
{
    public static class S4FCCommandProvider
    {
        /// <summary>
        /// The native call fills an unmanaged block of reportLength bytes, which is then marshalled
        /// into a new T. reportLength should be at least the marshalled size of T, because
        /// PtrToStructure reads that many bytes from the block.
        /// </summary>
        public static int GetReport<T>(this IGenericDeviceCommandProvider provider,  int hdl, byte reportId, int reportLength, ref T report)
        {
            IntPtr ptr = Marshal.AllocHGlobal(reportLength);

            int ret = CommandProvider.s4fc_GetReport(hdl, reportId, ptr);
            // On a negative status the block is freed and the code returned unchanged, leaving
            // report with the value it came in with.
            if (ret < 0)
            {
                Marshal.FreeHGlobal(ptr);
                return ret;
            }

            // PtrToStructure builds a fresh T from the bytes, so report does not refer to the
            // unmanaged memory freed on the next step.
            report = (T)Marshal.PtrToStructure(ptr, typeof(T));

            Marshal.FreeHGlobal(ptr);
            // Success is reported as 0, whatever non-negative code the native call returned.
            return 0;
        }

        /// <summary>
        /// reportLength must cover the marshalled size of T, since StructureToPtr writes that many
        /// bytes into the new block.
        /// </summary>
        public static int SetReport<T>(this IGenericDeviceCommandProvider provider, int hdl, int reportLength, T report)
        {
            IntPtr ptr = Marshal.AllocHGlobal(reportLength);

            // fDeleteOld is false because the newly allocated memory holds no earlier structure
            // whose references would need releasing.
            Marshal.StructureToPtr(report, ptr, false);

            int ret = CommandProvider.s4fc_SetReport(hdl, ptr);

            // The block is freed whatever the native result, and that result is returned as is.
            Marshal.FreeHGlobal(ptr);
            return ret;
        }

        /// <summary>
        /// Writes the device's input report length into length; S4FCDataService caches it to size
        /// its GetReport buffers.
        /// </summary>
        public static int GetInputReportLength(this IGenericDeviceCommandProvider provider, int hdl, ref int length)
        {
            return CommandProvider.s4fc_GetInputReportLength(hdl, ref length);
        }

        /// <summary>
        /// Output-side counterpart, used to size SetReport buffers.
        /// </summary>
        public static int GetOutputReportLength(this IGenericDeviceCommandProvider provider, int hdl, ref int length)
        {
            return CommandProvider.s4fc_GetOutputReportLength(hdl, ref length);
        }

        /// <summary>
        /// The setters from here on pass their argument straight to the native function and return
        /// its status unchecked.
        /// </summary>
        public static int SetAdjustmentMode(this IGenericDeviceCommandProvider provider, int hdl, int mode)
        {
            return CommandProvider.s4fc_SetAdjustmentMode(hdl, mode);
        }

        public static int SetLDOutputSetPoint(this IGenericDeviceCommandProvider provider, int hdl, double point)
        {
            return CommandProvider.s4fc_SetLDOutputSetPoint(hdl, point);
        }

        public static int SetTempSetPoint(this IGenericDeviceCommandProvider provider, int hdl, double point)
        {
            return CommandProvider.s4fc_SetTempSetPoint(hdl, point);
        }

        public static int SetEnable(this IGenericDeviceCommandProvider provider, int hdl, bool state)
        {
            return CommandProvider.s4fc_SetEnable(hdl, state);
        }

        public static int SetUserCurrentLimit(this IGenericDeviceCommandProvider provider, int hdl, double limit)
        {
            return CommandProvider.s4fc_SetUserCurrentLimit(hdl, limit);
        }

        public static int SetStartFromLast(this IGenericDeviceCommandProvider provider, int hdl, bool state)
        {
            return CommandProvider.s4fc_SetStartFromLast(hdl, state);
        }

        public static int SetMWRange(this IGenericDeviceCommandProvider provider, int hdl, bool state)
        {
            return CommandProvider.s4fc_SetMWRange(hdl, state);
        }

        public static int SetLock(this IGenericDeviceCommandProvider provider, int hdl, bool state)
        {
            return CommandProvider.s4fc_SetLock(hdl, state);
        }

        public static int SetECHO(this IGenericDeviceCommandProvider provider, int hdl, bool state)
        {
            return CommandProvider.s4fc_SetECHO(hdl, state);
        }

        public static int SetDisplayIntensity(this IGenericDeviceCommandProvider provider, int hdl, int intensity)
        {
            return CommandProvider.s4fc_SetDisplayIntensity(hdl, intensity);
        }

        public static int SetEnableBlinking(this IGenericDeviceCommandProvider provider, int hdl, bool state)
        {
            return CommandProvider.s4fc_SetEnableBlinking(hdl, state);
        }

        public static int SetAutoLock(this IGenericDeviceCommandProvider provider, int hdl, bool state)
        {
            return CommandProvider.s4fc_SetAutoLock(hdl, state);
        }

        /// <summary>
        /// The name goes across as a .NET string; its conversion to native text is set by the
        /// CommandProvider declaration.
        /// </summary>
        public static int SetFriendlyName(this IGenericDeviceCommandProvider provider, int hdl, string name)
        {
            return CommandProvider.s4fc_SetFriendlyName(hdl, name);
        }

        public static int SetAdjustCurrentNotmW(this IGenericDeviceCommandProvider provider, int hdl, bool state)
        {
            return CommandProvider.s4fc_SetAdjustCurrentNotmW(hdl, state);
        }

        /// <summary>
        /// Takes no value; only the handle is sent.
        /// </summary>
        public static int SetRestore(this IGenericDeviceCommandProvider provider, int hdl)
        {
            return CommandProvider.s4fc_SetRestore(hdl);
        }

        public static int SetPWD(this IGenericDeviceCommandProvider provider, int hdl, string pwd)
        {
            return CommandProvider.s4fc_SetPWD(hdl, pwd);
        }

        /// <summary>
        /// The native call writes into the caller's id array, so the caller must supply one large
        /// enough; S4FCDataService passes 256 bytes.
        /// </summary>
        public static int GetID(this IGenericDeviceCommandProvider provider, int hdl, byte[] id)
        {
            return CommandProvider.s4fc_GetID(hdl, id);
        }

        /// <summary>
        /// Getters from here on hand their ref argument to the native function, which writes the
        /// value read into it; callers should trust that value only when the returned status is
        /// non-negative.
        /// </summary>
        public static int GetAdjustmentMode(this IGenericDeviceCommandProvider provider, int hdl, ref int mode)
        {
            return CommandProvider.s4fc_GetAdjustmentMode(hdl, ref mode);
        }

        public static int GetLDOutputSetPoint(this IGenericDeviceCommandProvider provider, int hdl, ref double point)
        {
            return CommandProvider.s4fc_GetLDOutputSetPoint(hdl, ref point);
        }

        public static int GetActualPower(this IGenericDeviceCommandProvider provider, int hdl, ref double point)
        {
            return CommandProvider.s4fc_GetActualPower(hdl, ref point);
        }

        public static int GetActualCurrent(this IGenericDeviceCommandProvider provider, int hdl, ref double point)
        {
            return CommandProvider.s4fc_GetActualCurrent(hdl, ref point);
        }

        public static int GetTempSetPoint(this IGenericDeviceCommandProvider provider, int hdl, ref double point)
        {
            return CommandProvider.s4fc_GetTempSetPoint(hdl, ref point);
        }

        public static int GetLaserTemp(this IGenericDeviceCommandProvider provider, int hdl, ref double temp)
        {
            return CommandProvider.s4fc_GetLaserTemp(hdl, ref temp);
        }

        public static int GetLaserTempStable(this IGenericDeviceCommandProvider provider, int hdl, ref bool state)
        {
            return CommandProvider.s4fc_GetLaserTempStable(hdl, ref state);
        }

        public static int GetTECHeatsinkTemp(this IGenericDeviceCommandProvider provider, int hdl, ref double temp)
        {
            return CommandProvider.s4fc_GetTECHeatsinkTemp(hdl, ref temp);
        }

        public static int GetAbmientTemp(this IGenericDeviceCommandProvider provider, int hdl, ref double temp)
        {
            return CommandProvider.s4fc_GetAbmientTemp(hdl, ref temp);
        }

        public static int GetInterlock(this IGenericDeviceCommandProvider provider, int hdl, ref bool state)
        {
            return CommandProvider.s4fc_GetInterlock(hdl, ref state);
        }

        public static int GetEnable(this IGenericDeviceCommandProvider provider, int hdl, ref bool state)
        {
            return CommandProvider.s4fc_GetEnable(hdl, ref state);
        }

        public static int GetUserCurrentLimit(this IGenericDeviceCommandProvider provider, int hdl, ref double limit)
        {
            return CommandProvider.s4fc_GetUserCurrentLimit(hdl, ref limit);
        }

        public static int GetStartFromLast(this IGenericDeviceCommandProvider provider, int hdl, ref bool state)
        {
            return CommandProvider.s4fc_GetStartFromLast(hdl, ref state);
        }

        public static int GetMWRange(this IGenericDeviceCommandProvider provider, int hdl, ref bool state)
        {
            return CommandProvider.s4fc_GetMWRange(hdl, ref state);
        }

        public static int GetLock(this IGenericDeviceCommandProvider provider, int hdl, ref bool state)
        {
            return CommandProvider.s4fc_GetLock(hdl, ref state);
        }

        public static int GetECHO(this IGenericDeviceCommandProvider provider, int hdl, ref bool state)
        {
            return CommandProvider.s4fc_GetECHO(hdl, ref state);
        }

        public static int GetDisplayIntensity(this IGenericDeviceCommandProvider provider, int hdl, ref int intensity)
        {
            return CommandProvider.s4fc_GetDisplayIntensity(hdl, ref intensity);
        }

        public static int GetEnableBlinking(this IGenericDeviceCommandProvider provider, int hdl, ref bool state)
        {
            return CommandProvider.s4fc_GetEnableBlinking(hdl, ref state);
        }

        public static int GetAutoLock(this IGenericDeviceCommandProvider provider, int hdl, ref bool state)
        {
            return CommandProvider.s4fc_GetAutoLock(hdl, ref state);
        }

        /// <summary>
        /// Like GetID, fills a caller-owned byte array, which S4FCDataService decodes as UTF-8.
        /// </summary>
        public static int GetFriendlyName(this IGenericDeviceCommandProvider provider, int hdl, byte[] name)
        {
            return CommandProvider.s4fc_GetFriendlyName(hdl, name);
        }

        public static int GetSerial(this IGenericDeviceCommandProvider provider, int hdl, byte[] serial)
        {
            return CommandProvider.s4fc_GetSerial(hdl, serial);
        }

        public static int GetAdjustCurrentNotmW(this IGenericDeviceCommandProvider provider, int hdl, ref bool state)
        {
            return CommandProvider.s4fc_GetAdjustCurrentNotmW(hdl, ref state);
        }

    }
}
