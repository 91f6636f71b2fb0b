using System;
using System.Runtime.InteropServices;

namespace Thorlabs.WPF.S4FC.DataServices
{
    public class CommandProvider
    {
        #region Public Methods

        /*!
        @fn common_List
        Lists the connected devices.

        @param[out] b, buffer that receives a NULL terminated list with the serial numbers
        of the connected devices.
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int common_List(byte[] b);

        /*!
        Opens an existing port and return a handle.

        @param[in] b specifies the serial number of the device to open
        @param[in] nBaud baud rate for RS232
        @param[in] timeout communications timeout

        @retval >0 usb hdl, handle successfully opened
        @retval <=0 no Indicates that no device was opened
        @retval -2 Indicates that the port specified by port no longer exists
        @retval -4 port number do not exist
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int common_Open(string b, int nBaud, int timeout);

        /*!
        Indicates if the serial port by hdl is open.

        @param[in] serialNo handle of serial port established with serial_Open. desired serial number

        @retval >0 handle
        @retval 0 portid is not connected

        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int common_IsOpen(string serialNo);

        /*!
        Closes the port specified by hdl.
        
        @param[in] hdl handle of serial port established with serial_Open

        @retval 1 port successfully closed
        @retval  -1  handle is invalid
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int common_Close(int hdl);

        /*!
        Attempts to read limit bytes from the port identified by hdl.

        @param[in] hdl handle of serial port established with serial_Open
        @param[in] b is a pointer to the answer array, limit is a pointer to the answer length
        @param[in] limit the maximum number of bytes to read

        @retval  == limit read succeeded
        @retval  < limit read attempt timed out, the read may have returned some bytes
        @retval  0 device not open
        @retval <  0 special cases:
          -1  timeout occured while waiting for data
          -2  error occured in receiving
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int common_Read(int hdl, byte[] b, int limit);

        /*!
        @fn common_Write
        Attempts to write size bytes to port identified by hdl.

        @param[IN] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[IN] b, a pointer to the array to be writtened to
        @param[IN] size, the size of b in bytes. (should be ended with a '\r')

        @retval 1, the number of bytes writtened, if the function succeeds.
        @retval -1, if handle hdl is invalid
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int common_Write(int hdl, byte[] b, int size);

        /*!
        @fn common_Set
        contact with device, set var value by str

        @param[IN] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[IN] b, a string in special format, e.g. "000000A5" do special operation
        @param[IN] var, write buffer

        @retval 1 16-bit value retrieved successfully
        @retval <0 an error occurred while writing or reading via serial_Write or serial_Read
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int common_Set(int hdl, string b, int var);

        /*!
        @fn common_Get
        Attempts to read limit bytes from the port identified by hdl.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] str, a string in special format, e.g. "A$000000$30" read back all the monitored actual value
        @param[in] b, the buffer to read from the device

        @retval  == limit read succeeded
        @retval  < limit read attempt timed out, the read may have returned some bytes
        @retval  0 device not open
        @retval <  0 special cases:
          -1  timeout occured while waiting for data
          -2  error occured in receiving
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int common_Get(int hdl, string str, byte[] b);

        /*!
        @fn common_SetTimeout
        Set the timeout value of communication layer

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] time, timeout value

        @retval 0, api do not implement
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int common_SetTimeout(int hdl, int time);

        /*!
        @fn common_Purge
        Clean  Tx buffer and Rx buffer of communication layer

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] flag, clean flag

        @retval 0, api do not implement
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int common_Purge(int hdl, int flag);

        /*!
        @fn s4fc_GetInputReportLength
        get the length of hid input report

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] length, input report length in byte

        @retval 1 obtain properly
        @retval <=0 the error refund from call function serial_Get
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetInputReportLength(int hdl, ref int length);

        /*!
        @fn s4fc_GetOutputReportLength
        get the length of hid output report

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open

        @param[in] length, output report length in byte

        @retval 1 obtain properly
        @retval <=0 the error refund from call function serial_Get
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetOutputReportLength(int hdl, ref int length);

        /*!
        @fn s4fc_GetReport
        Get polling report

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] reportId, output report id
        @param[in] report, report buffer length

        @retval length report's length  > 0, read back number large than 1
        @retval -x it's error, reason like serial_Get
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetReport(int hdl, byte reportId, IntPtr report);

        /*!
        @fn s4fc_SetReport
        Set control report

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] report, report buffer length
        @retval 1  the number of bytes written
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_SetReport(int hdl, IntPtr report);

        /*!
        @fn s4fc_SetAdjustmentMode
        Establishes the adjustment mode for the bias current and PID temp loop.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] mode, 0-Power adjustment
                         1-Current adjustment

        @retval 1 changed successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_SetAdjustmentMode(int hdl, int mode);

        /*!
        @fn s4fc_SetLDOutputSetPoint
        Establishes the set point for bias current or power output in mA or mW.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] point, 0~ 530 mA, or power

        @retval 1 changed successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_SetLDOutputSetPoint(int hdl, double point);

        /*!
        @fn s4fc_SetTempSetPoint
        Establishes the set point for the temperature PID

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] point, temperaturn PID

        @retval 1 changed successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_SetTempSetPoint(int hdl, double point);

        /*!
        @fn s4fc_SetEnable
        Enables the outputs for the selected controller (TEC CNTL, LD CNTL, or both controllers).
        between 0 and 530.0 mA or Power

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] state, 0-Laser Diode and TEC disabled
                          1-Laser Diode and TEC enabled

        @retval 1 changed successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_SetEnable(int hdl, bool state);

        /*!
        @fn s4fc_SetUserCurrentLimit
        Set the current value = Imax/Imin relationship is used when
        both are to be used in control or display area

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] limit, current limit

        @retval 1 changed successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_SetUserCurrentLimit(int hdl, double limit);

        /*!
        @fn s4fc_SetStartFromLast
        Set the unit start from the last saved state at next power up or 
        initialize to a factory preset.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] state, 0 - Start from preset state
                          1 - Start from last saved state

        @retval 1 changed successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_SetStartFromLast(int hdl, bool state);

        /*!
        @fn s4fc_SetMWRange
        Set two ranges 0~100mA, 0~10~100mA.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] state, 0 - 0 - 100mA range
                          1 - 10 - 100mA range

        @retval 1 changed successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_SetMWRange(int hdl, bool state);

        /*!
        @fn s4fc_SetLock
        Locks or unlocks the front panel controller.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] state, 0 - Front Panel not locked.
                          1 - Front Panel locked out.

        @retval 1 changed successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_SetLock(int hdl, bool state);

        /*!
        @fn s4fc_SetECHO
        Switch ON or OFF the ECHO mode
        
        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] state, 0 - Disable the ECHO mode.
                          1 - Enable the ECHO mode.

        @retval 1 changed successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_SetECHO(int hdl, bool state);

        /*!
        @fn s4fc_SetDisplayIntensity
        Changes the brightness (intensity) of the front panel LCD.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] intensity, number from 0 =OFF to 8=full ON

        @retval 1 changed successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_SetDisplayIntensity(int hdl, int intensity);

        /*!
        @fn s4fc_SetEnableBlinking
        Enables blinking of the front panel displays.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] state, 0 - 0 - Display blinking off.
                          1 - Display blinking on.

        @retval 1 changed successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_SetEnableBlinking(int hdl, bool state);

        /*!
        @fn s4fc_SetAutoLock
        Sets the panel to autolock after last key press.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] state, 0 - 0 - Display autolock off.
                          1 - Display autolock on.

        @retval 1 changed successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_SetAutoLock(int hdl, bool state);

        /*!
        @fn s4fc_SetFriendlyName
        Give some users more friendly title as the controller name.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] name, driver name preset

        @retval 1 changed successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_SetFriendlyName(int hdl, string name);

        /*!
        @fn s4fc_SetAdjustCurrentNotmW 
        Configure a range adjustment setting for user’s current limit input for 0 – 100mA, or 0 ~ 10-100 mA,.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] state, 0 - 0 – 100 mA range
                          1 – 10 – 100mA

        @retval 1 changed successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_SetAdjustCurrentNotmW(int hdl, bool state);

        /*!
        @fn s4fc_SetRestore
        Resets controller to factory defaults.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open

        @retval 1 changed successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_SetRestore(int hdl);

        /*!
        @fn s4fc_SetPWD
        Set the password, it will be saved through reboots and reset..

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] pwd, the password 

        @retval 1 changed successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_SetPWD(int hdl, string pwd);

        /*!
        @fn s4fc_GetID
        Identify Driver.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] id, driver's name

        @retval 1 obtain successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetID(int hdl, byte[] id);

        /*!
        @fn s4fc_GetAdjustmentMode
        Get the mode of driver's adjustment.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] mode, 0-Power adjustment
                         1-Current adjustment

        @retval 1 obtain successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetAdjustmentMode(int hdl, ref int mode);

        /*!
         @fn s4fc_GetLDOutputSetPoint
         Get the bias current or output power Setting in mA or mW.

         @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
         @param[in] point, bias current or output power setting

         @retval 1 obtain successfully
         @retval <=0 the error refund from call function serial_Set
         */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetLDOutputSetPoint(int hdl, ref double point);

        /*!
        @fn s4fc_GetActualPower
        Get the actual power read back by the sensor. It is expected to agree with the set value within noise and drift bounds.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] point, the actual power

        @retval 1 obtain successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetActualPower(int hdl, ref double point);

        /*!
        @fn s4fc_GetActualCurrent
        Get the actual laser bias current.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] point, the actual current

        @retval 1 obtain successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetActualCurrent(int hdl, ref double point);

        /*!
        @fn s4fc_GetTempSetPoint
        Get the temperature setting in degrees Celsius.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] point, temperature setting

        @retval 1 obtain successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetTempSetPoint(int hdl, ref double point);

        /*!
        @fn s4fc_GetLaserTemp
        Get the actual laser temperature. May slightly differ from the temperature setting when over or undershooting.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] temp, the actual temperature

        @retval 1 obtain successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetLaserTemp(int hdl, ref double temp);

        /*!
        @fn s4fc_GetLaserTempStable
        Got the status of TEC temperature

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] state, 1 - Laser Temperature in range 
                          0 - Laser in Temp control but not within ±0.8°C of Target.

        @retval 1 obtain successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetLaserTempStable(int hdl, ref bool state);

        /*!
        @fn s4fc_GetTECHeatsinkTemp
        Get the temperature of the driver.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] temp, temperature of driver

        @retval 1 obtain successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetTECHeatsinkTemp(int hdl, ref double temp);

        /*!
        @fn s4fc_GetAbmientTemp
        Get the temperature of abmient.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] temp, the actual temperature of ambient

        @retval 1 obtain successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetAbmientTemp(int hdl, ref double temp);

        /*!
        @fn s4fc_GetInterlock
        Did the interlock is enable.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] state, 0 - The interlock is enable..
                          1 - The interlock is open, unit not enable.

        @retval 1 obtain successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetInterlock(int hdl, ref bool state);

        /*!
        @fn s4fc_GetEnable
        Enables the outputs for the selected controller (TEC CNTL, LD CNTL, or both controllers).
        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] state, 0-Laser Diode and TEC disabled
                          1-Laser Diode and TEC enabled

        @retval 1 obtain successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetEnable(int hdl, ref bool state);

        /*!
        @fn s4fc_GetUserCurrentLimit
        Set the current value = Imax/Imin relationship is used when both are to be used in control or display area.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] limit, current

        @retval 1 obtain successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetUserCurrentLimit(int hdl, ref double limit);

        /*!
        @fn s4fc_GetStartFromLast
        Did the unit start from the last saved state at next power up or initialize to a factory preset.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] state, 0 - Start from preset state
                          1 - Start from last saved state

        @retval 1 obtain successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetStartFromLast(int hdl, ref bool state);

        /*!
        @fn s4fc_GetMWRange
        Did it has two ranges 0~100mA, 0~10~100mA.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] state, 0 - 0 - 100mA range
                          1 - 10 - 100mA range

        @retval 1 obtain successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetMWRange(int hdl, ref bool state);

        /*!
        @fn s4fc_GetLock
        Did the front panel controller is locked.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] state, 0 - Front Panel not locked.
                          1 - Front Panel locked out.

        @retval 1 obtain successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetLock(int hdl, ref bool state);

        /*!
        @fn s4fc_GetECHO
        Did ECHO mode is enable

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] state, 0 - ECHO mode is disable.
                          1 - ECHO mode is enable.

        @retval 1 obtain successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetECHO(int hdl, ref bool state);

        /*!
        @fn s4fc_GetDisplayIntensity
        Get the brightness (intensity) value of the front panel LCD.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] intensity, the intensity value of front panel LCD, from 0 =OFF to 8=full ON

        @retval 1 obtain successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetDisplayIntensity(int hdl, ref int intensity);

        /*!
        @fn s4fc_GetEnableBlinking
        Enables blinking of the front panel displays.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] state, 0 - 0 - Display blinking off.
                          1 - Display blinking on.

        @retval 1 obtain successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetEnableBlinking(int hdl, ref bool state);

        /*!
        @fn s4fc_GetAutoLock
        Did the panel to autolock after last key press.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] state, 0 - 0 - Display autolock off.
                          1 - Display autolock on.

        @retval 1 obtain successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetAutoLock(int hdl, ref bool state);

        /*!
        @fn s4fc_GetFriendlyName
        Get the friendly name of driver.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] name, driver name preset

        @retval 1 obtain successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetFriendlyName(int hdl, byte[] name);

        /*!
        @fn s4fc_GetSerial
        Get the serial number.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] serial, the serial number

        @retval 1 obtain successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetSerial(int hdl, byte[] serial);

        /*!
        @fn s4fc_GetAdjustCurrentNotmW 
        Get the range adjustment setting of driver.

        @param[in] hdl, handle of serial or usb port established with serial_Open or usb_Open
        @param[in] state, 0 - 0 – 100 mA range
                          1 – 10 – 100mA

        @retval 1 obtain successfully
        @retval <=0 the error refund from call function serial_Set
        */
        [DllImport(LibraryPath, CallingConvention = CallingConvention.Cdecl)]
        public static extern int s4fc_GetAdjustCurrentNotmW(int hdl, ref bool state);

        #endregion Public Methods

        #region Private Fields

        /// <summary>
        /// Native library name shared by every DllImport in this class, so changing this one
        /// constant rebinds all of them together. Windows resolves the name through its normal DLL
        /// search order, starting with the application directory. This happens on the first call to
        /// any member, not when the class is loaded. If the file is missing, that first call throws
        /// DllNotFoundException. If an export named by a declaration is missing, that call throws
        /// EntryPointNotFoundException. If the library's bitness does not match the running
        /// process, the first call throws BadImageFormatException instead.
        /// </summary>
        private const string LibraryPath = "S4FC_COMMAND_LIB_win32.dll";

        #endregion Private Fields
    }
}
