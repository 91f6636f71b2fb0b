/*
 * Exposes device commands as extension methods on IGenericDeviceCommandProvider, so code holding a
 * provider can write provider.SetCurrent(handle, value) and similar. Every method ignores the
 * provider argument. Each one forwards its handle and values to the static CommandProvider and
 * returns that call's int status unchanged. Getters report their values through ref parameters or
 * caller-allocated byte arrays, not through return values.
 */
using System;
using Thorlabs.WPF.SharedLibrary.DataServices;

namespace Thorlabs.WPF.S5FC.DataServices
{
    public static class S5FCCommandProvider
    {
        /// <summary>
        /// The provider receiver is only the extension hook and is never dereferenced, so a null
        /// provider still reaches CommandProvider.
        /// </summary>
        public static int SetTargetTemperature(this IGenericDeviceCommandProvider provider, int hdl, Double temp)
        {
            return CommandProvider.SetTargetTemperature(hdl, temp);
        }
        public static int SetCurrent(this IGenericDeviceCommandProvider provider, int hdl, Double current)
        {
            return CommandProvider.SetCurrent(hdl, current);
        }
        public static int SetEnable(this IGenericDeviceCommandProvider provider, int hdl, Boolean isEnable)
        {
            return CommandProvider.SetEnable(hdl, isEnable);
        }
        public static int SetStep(this IGenericDeviceCommandProvider provider, int hdl, Double step)
        {
            return CommandProvider.SetStep(hdl, step);
        }
        public static int Save(this IGenericDeviceCommandProvider provider, int hdl)
        {
            return CommandProvider.Save(hdl);
        }
        /// <summary>
        /// The ref value keeps whatever the caller put in it unless the forwarded call writes it,
        /// so callers should check the returned status before trusting it.
        /// </summary>
        public static int GetTargetTemperature(this IGenericDeviceCommandProvider provider, int hdl, ref Double temp)
        {
            return CommandProvider.GetTargetTemperature(hdl, ref temp);
        }
        public static int GetActualTemperature(this IGenericDeviceCommandProvider provider, int hdl, ref Double temp)
        {
            return CommandProvider.GetActualTemperature(hdl, ref temp);
        }
        public static int GetCurrent(this IGenericDeviceCommandProvider provider, int hdl, ref Double current)
        {
            return CommandProvider.GetCurrent(hdl, ref current);
        }
        public static int GetPower(this IGenericDeviceCommandProvider provider, int hdl, ref Double power)
        {
            return CommandProvider.GetPower(hdl, ref power);
        }
        public static int GetEnable(this IGenericDeviceCommandProvider provider, int hdl, ref Boolean isEnable)
        {
            return CommandProvider.GetEnable(hdl, ref isEnable);
        }
        /// <summary>
        /// The specs come back in the five ref doubles. serialNumber and product are passed through
        /// as given, so the caller must allocate them; S5FCDataService.GetSpecs uses 256 bytes
        /// each.
        /// </summary>
        public static int GetSpecs(this IGenericDeviceCommandProvider provider, int hdl, ref Double WaveLength, ref Double POut, ref Double IOp, 
            ref Double IMon, ref Double ITh,byte[] serialNumber, byte[] product)
        {
            return CommandProvider.GetSpecs(hdl, ref WaveLength, ref POut, ref IOp, ref IMon, ref ITh, serialNumber, product);
        }
        public static int GetId(this IGenericDeviceCommandProvider provider, int hdl,byte[] b)
        {
            return CommandProvider.GetId(hdl, b);
        }
        public static int GetStatus(this IGenericDeviceCommandProvider provider, int hdl, byte[] b)
        {
            return CommandProvider.GetStatus(hdl, b);
        }

    }
}
