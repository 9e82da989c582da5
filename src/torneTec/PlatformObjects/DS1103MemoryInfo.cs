/*
 * Exposes a DS1103 platform's global and local RAM size in two forms: display strings for the
 * property grid and byte counts for COM automation. The string getters read named properties from
 * the owning DS1103Platform and substitute '---' when the read fails or yields '-' or an empty
 * string. The private int getters refuse to run while the device is disconnected, then parse that
 * string as an integer followed by a KByte, MByte or GByte unit. The explicit IPmDS1103MemoryInfo
 * members are the COM entry points; they marshal through an STAInvoker when required and then read
 * the int getters. UpdateGUI raises PropertyChanged for both string properties so a bound grid
 * re-reads them.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.PlatformObjects.Common.Resources;
using torneTec.PlatformManagement.Foundation;
using torneTec.PlatformObjects.PlatformManager;
using PlatformDevice = DEVICELib.Device;

using torneTec.PlatformManagement.Automation;
using torneTec.Common.Automation;

using torneTec.Visualization; //HelpIDAttribute
using torneTec.Visualization.PropertyGrid; //SortOrderAttribute
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesEnums; //AddOnTypes

namespace torneTec.PlatformObjects
{
    ///<summary>
    ///DS1103 Memory Information. 
    ///To get memory-based properties.
    ///</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(torneTec.PlatformManagement.Automation.IPmDS1103MemoryInfo))]
    [LocalizableDisplayName("IDS_DISPLAY_NAME_MEMORY_INFO", "torneTec.PlatformObjects.Properties.Resources", "torneTec.PlatformBase")]
    public class DS1103MemoryInfo : torneTec.PlatformManagement.Automation.IPmDS1103MemoryInfo, System.ComponentModel.INotifyPropertyChanged
    {
        #region defined resources strings which has default value
        /// <summary>
        /// Key passed to DS1103Platform.GetDevicePropertyValue to read the global RAM size string;
        /// the local key below is used the same way.
        /// </summary>
        static string IDS_GLOBAL_RAM_SIZE = "GlobalRAMSize";
        static string IDS_LOCAL_RAM_SIZE = "LocalRAMSize";
        /// <summary>
        /// Placeholder shown in the grid when a RAM size is unavailable; it does not parse as a
        /// number, so the int getters turn it into an invalid-value COMException.
        /// </summary>
        static string IDS_DEFAULT_VALUE = "---";
        #endregion

        /// <summary>
        /// Owning platform, which supplies property values, connection state and IsAutomated; set
        /// once by the constructor and dereferenced by every getter without a null check, so it
        /// must be non-null.
        /// </summary>
        private DS1103Platform m_device = null;

        public DS1103MemoryInfo(DS1103Platform device)
        {
            this.m_device = device;
        }

        /// <summary>
        /// Raises PropertyChanged for both display properties so a bound view re-reads them from
        /// the device; any exception thrown by a handler is swallowed.
        /// </summary>
        public void UpdateGUI()
        {
            try
            {
                if (null != PropertyChanged)
                {
                    this.PropertyChanged.Invoke(this, new PropertyChangedEventArgs("GlobalRAMSizeInternal"));
                    this.PropertyChanged.Invoke(this, new PropertyChangedEventArgs("LocalRAMSizeInternal"));
                }
            }
            catch (System.Exception ex)
            {
                //exception can safely be ignored, it may happen because the device is disconnecting now (while the GUI update thread works)
            }
        }

        /// <summary>
        ///Returns the global RAM size of DS1103PPC.
        ///
        ///<br>Default value in UI: ---</br>
        ///</summary>
        [LocalizableDescription("IDS_DESCRIPTION_GLOBAL_RAM_SIZE", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [SortOrder(18400)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_GLOBAL_RAM_SIZE", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [HelpID(50397184)]
        public string GlobalRAMSizeInternal
        {
            get
            {
                object objReturn = null;
                try
                {
                    // A false return means no value, and '-' or an empty string are treated as no
                    // value too; all three become '---'. The cast throws if the device returns
                    // something other than a string, which lands in the catch.
                    if (m_device.GetDevicePropertyValue(IDS_GLOBAL_RAM_SIZE, out objReturn))
                    {
                        if ("-" == (string)objReturn
                            || "" == (string)objReturn)
                        {
                            objReturn = IDS_DEFAULT_VALUE;
                        }
                    }
                    else
                    {
                        objReturn = IDS_DEFAULT_VALUE;
                    }
                }
                catch (System.Exception ex)
                {
                    // Under automation, device errors and failed casts reach the caller; for the
                    // UI they collapse to '---' so the grid shows the placeholder instead of an
                    // exception.
                    if (m_device.IsAutomated) throw ex;
                    objReturn = IDS_DEFAULT_VALUE;
                }
                return (string)objReturn;
            }
        }

        /// <summary>
        ///Returns the local RAM size of DS1103PPC.
        ///
        ///<br>Default value in UI: ---</br>
        ///</summary>
        [LocalizableDescription("IDS_DESCRIPTION_LOCAL_RAM_SIZE", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [HelpID(50397185)]
        [SortOrder(18400)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_LOCAL_RAM_SIZE", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        public string LocalRAMSizeInternal
        {
            get
            {
                object objReturn = null;
                try
                {
                    // Same lookup and '---' substitution as GlobalRAMSizeInternal, using the local
                    // RAM key.
                    if (m_device.GetDevicePropertyValue(IDS_LOCAL_RAM_SIZE, out objReturn))
                    {
                        if ("-" == (string)objReturn
                            || "" == (string)objReturn)
                        {
                            objReturn = IDS_DEFAULT_VALUE;
                        }
                    }
                    else
                    {
                        objReturn = IDS_DEFAULT_VALUE;
                    }
                }
                catch (System.Exception ex)
                {
                    if (m_device.IsAutomated) throw ex;
                    objReturn = IDS_DEFAULT_VALUE;
                }
                return (string)objReturn;
            }
        }

        /// <summary>
        /// Represents the internal global RAM size ('---' or valid numeric '1024') of DS1103PPC Device.<br>Get internal global RAM size</br>
        /// <br>Value unit is Byte</br>
        /// </summary>
        [Browsable(false)]
        private int GlobalRAMSize
        {
            get
            {
                // Checked before reading so a disconnected device reports the specific
                // not-readable error instead of a parse failure on '---'.
                if (m_device.ConnectionState == ConnectionState.DisConnected)
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_NOT_READABLE_WHILE_DISCONNECTED);
                }

                //Call internal interface 
                string memorystring = this.GlobalRAMSizeInternal;

                // The string read above sits outside this try, so device errors rethrown there
                // under automation pass through unchanged; only parsing failures, including '---',
                // overflow and unknown units, become the invalid-value COMException.
                int outputBytenumber = 0;
                try
                {
                    outputBytenumber = this.GetByteInterpretation(memorystring);
                }
                catch (Exception)
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_INVALID_INTERNAL_VALUE);
                }

                return outputBytenumber;
            }
        }

        /// <summary>
        /// Represents the internal local RAM size('---' or valid numeric '1024')of DS1103PPC Device.<br>Get internal local RAM size</br>
        /// <br>Value unit is Byte</br>
        /// </summary>
        [Browsable(false)]
        private int LocalRAMSize
        {
            get
            {
                // Same order as GlobalRAMSize: connection check first, then the string read, then
                // the parse.
                if (m_device.ConnectionState == ConnectionState.DisConnected)
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_NOT_READABLE_WHILE_DISCONNECTED);
                }

                //Call internal interface 
                string memorystring = this.LocalRAMSizeInternal;

                int outputBytenumber = 0;
                try
                {
                    outputBytenumber = this.GetByteInterpretation(memorystring);
                }
                catch (Exception)
                {
                    throw new COMException(CommonResources.IDS_EXCEPT_PROP_INVALID_INTERNAL_VALUE);
                }

                return outputBytenumber;

            }
        }

        /// <summary>
        /// Convert global/local Memory representation into integer value.
        /// </summary>
        /// <param name="strRep">A represention string.</param>
        /// <returns>An integer.</returns>
        private Int32 GetByteInterpretation(string strRep)
        {
            // Expects '<integer> <unit>' separated by a single space, e.g. '512 MByte' gives 512 *
            // 1024 * 1024 = 536870912. A string with no space leaves splitrep[1] out of range, and
            // a null string fails in Split; both throw, and the callers convert that into a
            // COMException.
            string[] splitrep = strRep.Split(' ');

            int number = 0; // valid number from the split-arry [0]

            if (Int32.TryParse(splitrep[0], out number))
            {
                // Unit names are matched case-insensitively, so 'mbyte' is accepted; any other
                // unit, such as 'Byte', throws.
                StringComparer stringComparer = StringComparer.OrdinalIgnoreCase;
                if (stringComparer.Compare(splitrep[1], "GByte") == 0)
                {
                    // Arithmetic is checked, so 2 GByte or more throws instead of wrapping.
                    number = checked(number * 1024 * 1024 * 1024);
                }
                else if (stringComparer.Compare(splitrep[1], "MByte") == 0)
                {
                    // Checked arithmetic: 2048 MByte or more exceeds Int32.MaxValue and throws
                    // OverflowException.
                    number = checked(number * 1024 * 1024);
                }
                else if (stringComparer.Compare(splitrep[1], "KByte") == 0)
                {
                    number = checked(number * 1024);
                }
                else
                {
                    throw new Exception();
                }
                return number;
            }
            else
            {
                throw new Exception();
            }
        }
        #region  helper

        /// <summary>
        /// Reports whether a COM call must be marshalled to another thread and performs the
        /// marshalling; shared by both interface getters of this instance.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Property change event.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #region add the delegator of the preceding interface for support of the Com-marked class.

        /// <summary>
        /// COM entry point. Called from a foreign thread, it re-runs this same interface getter
        /// through the STAInvoker and returns that result. Otherwise it reads the private byte
        /// count inside an AutomationFlag(true) scope, which ends once the value is returned.
        /// </summary>
        int IPmDS1103MemoryInfo.LocalRAMSize
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<int>(new STAInvoker.STACallWrapper<int>(() => ((IPmDS1103MemoryInfo)this).LocalRAMSize));
                }
                using (new AutomationFlag(true))
                    return LocalRAMSize;
            }
        }

        /// <summary>
        /// Mirrors the local RAM entry point for the global value.
        /// </summary>
        int IPmDS1103MemoryInfo.GlobalRAMSize
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<int>(new STAInvoker.STACallWrapper<int>(() => ((IPmDS1103MemoryInfo)this).GlobalRAMSize));
                }
                using (new AutomationFlag(true))
                    return GlobalRAMSize;
            }
        }

        #endregion

        #endregion
    }
}
