/*
 * A single shared instance that implements IGenericDeviceCommandProvider by forwarding each call
 * straight to the static CommandProvider and returning its integer result unchanged. A caller
 * opens a device by serial number to get a handle, then passes that handle to Read, Write, Set,
 * Get, Timeout, Purge and Close.
 */
using System.Collections.Generic;
using Thorlabs.WPF.SharedLibrary.DataServices;

namespace Thorlabs.WPF.S5FC.DataServices
{
    public class GenericDeviceCommandProvider :IGenericDeviceCommandProvider 
    {
        private static GenericDeviceCommandProvider _instance;

        private GenericDeviceCommandProvider() { }

        /// <summary>
        /// Created on first access and reused after that; the private constructor blocks any other
        /// instances.
        /// </summary>
        public static GenericDeviceCommandProvider Instance { get { return _instance ?? (_instance = new GenericDeviceCommandProvider()); } }

        /// <summary>
        /// The var argument is not used; only the buffer goes to CommandProvider.List.
        /// </summary>
        public int List(byte[] b, int var)
        {
            return CommandProvider.List(b);
        }

        public int Open(string serialNo,int nBaud, int timeout)
        {
            return CommandProvider.Open(serialNo,nBaud,timeout);
        }

        public int Close(int hdl)
        {
            return CommandProvider.Close(hdl);
        }
        public int IsOpen(string serialNo)
        {
            return CommandProvider.IsOpen(serialNo);
        }


        public int Read(int hdl, byte[] b, int limit)
        {
            return CommandProvider.Read(hdl, b, limit);
        }

        public int Write(int hdl, byte[] b, int size)
        {
            return CommandProvider.Write(hdl, b, size);
        }

        public int Set(int hdl, string b, int var)
        {
            return CommandProvider.Set(hdl, b, var);
        }

        public int Get(int hdl, string str, byte[] b)
        {
            return CommandProvider.Get(hdl, str, b);
        }

        /// <summary>
        /// Forwards to CommandProvider.SetTimeout under the interface's Timeout name.
        /// </summary>
        public int Timeout(int hdl, int time)
        {
            return CommandProvider.SetTimeout(hdl, time);
        }

        public int Purge(int hdl, int flag)
        {
            return CommandProvider.Purge(hdl, flag);
        }
    }
}
