/*
 * Specializes RegisterInfoBase for DS1103 platforms and exposes its settings to COM through
 * IPmDS1103RegisterInfo. Each explicit interface member follows one pattern. When the STAInvoker
 * reports that the call needs marshalling, the member re-issues the same interface access through
 * STAInvoker.Call. Otherwise it reads or writes the class member of the same name inside a using
 * scope of AutomationFlag(true). For Type that member is the override here, and for the others it
 * is inherited from the base class.
 */
using System;

using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Foundation;
using torneTec.PlatformObjects.PlatformManager;
using torneTec.PlatformManagement.PlatformObjects.RegisterInfo;

using torneTec.Common.Automation;

using System.Runtime.InteropServices;
using torneTec.PlatformObjects.Common.Main;

namespace torneTec.PlatformObjects
{
    /// <summary>
    /// This is the DS1103RegisterInfo class. It holds the register information for a DS1103Platform. This class
    /// is COM creatable and accessable from scripting languages (e.g. MATLAB).
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComDefaultInterface(typeof(IPmDS1103RegisterInfo))]
    public class DS1103RegisterInfo : RegisterInfoBase, IPmDS1103RegisterInfo
    {
        #region base helper

        /// <summary>
        /// We want DS1103Platforms, so report it correctly
        /// </summary>
        public override PlatformType Type
        {
            // Constant, so every DS1103RegisterInfo reports the DS1103 platform type regardless of
            // its settings.
            get { return torneTec.PlatformManagement.Automation.PlatformType.PlatformType_DS1103; }
        }

        #endregion

        #region helper

        #region interface IPmDS1103RegisterInfo Members

        string torneTec.PlatformManagement.Automation.IPmDS1103RegisterInfo.NetClient
        {
            get
            {
                // On a foreign thread, the getter runs again through the interface on the
                // invoker's side and its result is returned. The direct read below runs only when
                // no marshalling is required.
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<string>(new STAInvoker.STACallWrapper<string>(() => ((IPmDS1103RegisterInfo)this).NetClient));
                }
                using (new AutomationFlag(true))
                    return this.NetClient;
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The setter value is passed to Call as an argument and handed to the lambda,
                    // which assigns it through the interface again on the invoker's side; nothing
                    // is returned to the caller.
                    m_STAInvoker.Call<string>(new STAInvoker.STACallWrapperVoid<string>(v => ((IPmDS1103RegisterInfo)this).NetClient = v), value);
                }
                else
                {
                    using (new AutomationFlag(true))
                        this.NetClient = value;
                }
            }
        }

        int torneTec.PlatformManagement.Automation.IPmDS1103RegisterInfo.PortAddress
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<int>(new STAInvoker.STACallWrapper<int>(() => ((IPmDS1103RegisterInfo)this).PortAddress));
                }
                // this.PortAddress is the base class's property, not this interface member, so
                // the getter does not enter itself again.
                using (new AutomationFlag(true))
                    return this.PortAddress;
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    m_STAInvoker.Call<int>(new STAInvoker.STACallWrapperVoid<int>(v => ((IPmDS1103RegisterInfo)this).PortAddress = v), value);
                }
                else
                {
                    using (new AutomationFlag(true))
                        this.PortAddress = value;
                }
            }
        }

        torneTec.PlatformManagement.Automation.InterfaceConnectionType torneTec.PlatformManagement.Automation.IPmDS1103RegisterInfo.ConnectionType
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // Same marshal-or-read pattern as NetClient, typed as InterfaceConnectionType.
                    return m_STAInvoker.Call<InterfaceConnectionType>(new STAInvoker.STACallWrapper<InterfaceConnectionType>(() => ((IPmDS1103RegisterInfo)this).ConnectionType));
                }
                using (new AutomationFlag(true))
                    return this.ConnectionType;
            }
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    m_STAInvoker.Call<InterfaceConnectionType>(new STAInvoker.STACallWrapperVoid<InterfaceConnectionType>(v => ((IPmDS1103RegisterInfo)this).ConnectionType = v), value);
                }
                else
                {
                    using (new AutomationFlag(true))
                        this.ConnectionType = value;
                }
            }
        }

        torneTec.PlatformManagement.Automation.PlatformType torneTec.PlatformManagement.Automation.IPmDS1103RegisterInfo.Type
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    return m_STAInvoker.Call<PlatformType>(new STAInvoker.STACallWrapper<PlatformType>(() => ((IPmDS1103RegisterInfo)this).Type));
                }
                // this.Type resolves to the public override above, not to this explicit member, so
                // the getter does not call itself again.
                using (new AutomationFlag(true))
                    return this.Type;
            }
        }

        #endregion

        /// <summary>
        /// One invoker per instance, shared by every interface member to decide on and perform
        /// marshalling.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        #endregion

    }
}
