/*
 * Exposes device communication calls through one shared object, forwarding each call with its
 * arguments to the matching static common_ function of CommandProvider and returning that
 * function's integer result unchanged. The methods that take hdl pass it through unchanged.
 */
using Thorlabs.WPF.SharedLibrary.DataServices;

namespace Thorlabs.WPF.S4FC.DataServices
{
    public class GenericDeviceCommandProvider : IGenericDeviceCommandProvider
    {
        #region Fields

        /// <summary>
        /// Backing field for Instance; it stays null until Instance is first read, then holds the
        /// object reused by later reads.
        /// </summary>
        private static GenericDeviceCommandProvider _instance;

        #endregion Fields

        #region Constructors

        static GenericDeviceCommandProvider() { }

        /// <summary>
        /// Private, so the only way to obtain an object is through Instance.
        /// </summary>
        private GenericDeviceCommandProvider() { }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the instance.
        /// </summary>
        public static GenericDeviceCommandProvider Instance => _instance ?? (_instance = new GenericDeviceCommandProvider());

        #endregion Properties

        #region Methods

        /// <summary>
        /// The var argument is ignored; only the buffer reaches common_List.
        /// </summary>
        public int List(byte[] b, int var)
        {
            return CommandProvider.common_List(b);
        }

        public int Open(string serialNo, int nBaud, int timeout)
        {
            return CommandProvider.common_Open(serialNo, nBaud, timeout);
        }

        public int Close(int hdl)
        {
            return CommandProvider.common_Close(hdl);
        }

        public int IsOpen(string serialNo)
        {
            return CommandProvider.common_IsOpen(serialNo);
        }

        public int Read(int hdl, byte[] b, int limit)
        {
            return CommandProvider.common_Read(hdl, b, limit);
        }

        public int Write(int hdl, byte[] b, int size)
        {
            return CommandProvider.common_Write(hdl, b, size);
        }

        public int Set(int hdl, string b, int var)
        {
            return CommandProvider.common_Set(hdl, b, var);
        }

        public int Get(int hdl, string str, byte[] b)
        {
            return CommandProvider.common_Get(hdl, str, b);
        }

        /// <summary>
        /// Forwards to common_SetTimeout, not a function named Timeout, passing the handle and time
        /// value as given.
        /// </summary>
        public int Timeout(int hdl, int time)
        {
            return CommandProvider.common_SetTimeout(hdl, time);
        }

        public int Purge(int hdl, int flag)
        {
            return CommandProvider.common_Purge(hdl, flag);
        }

        #endregion Methods
    }
}
