// Stand-in for the host's framework: the register info and platform base classes that the platform manager
// gives every platform object.
using torneTec.Common.Automation;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesEnums;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.PlatformObjects.RegisterInfo;

namespace torneTec.PlatformObjects.Common.Main
{
    public abstract class PlatformRegisterInfo
    {
        public abstract PlatformType Type { get; }

        public int PortAddress { get; set; }

        public InterfaceConnectionType ConnectionType { get; set; }
    }
}

namespace torneTec.PlatformManagement.PlatformObjects.RegisterInfo
{
    public abstract class RegisterInfoBase : torneTec.PlatformObjects.Common.Main.PlatformRegisterInfo
    {
        public string NetClient { get; set; } = "";
    }
}

namespace torneTec.PlatformObjects.PlatformManager
{
    public abstract class PlatformBase
    {
        protected PlatformBase(string uniqueName, RegisterInfoBase registerInfo)
        {
            this.UniqueName = uniqueName;
            this.RegisterInfo = registerInfo;
        }

        public string UniqueName { get; }

        public RegisterInfoBase RegisterInfo { get; }

        /// <summary>
        /// The register info's type without its "PlatformType_" prefix.
        /// </summary>
        public string TypeInternal { get { return this.RegisterInfo.Type.ToString().Substring("PlatformType_".Length); } }

        /// <summary>
        /// Set by the host when an experiment is opened.
        /// </summary>
        public string ExperimentName { get; set; } = "";

        /// <summary>
        /// Set by the host when a variable description is loaded.
        /// </summary>
        public string ActiveVariableDescriptionInternal { get; set; } = "";

        /// <summary>
        /// The board, set by the host when it connects the platform and null when it disconnects.
        /// </summary>
        public DEVICELib.Device Device { get; set; }

        public ConnectionState ConnectionState { get { return this.Device == null ? ConnectionState.DisConnected : ConnectionState.Connected; } }

        public bool IsAutomated { get { return AutomationFlag.IsAutomated; } }

        /// <summary>
        /// The board's value of that name; false (value null) while disconnected or when the board reports none.
        /// </summary>
        public bool GetDevicePropertyValue(string name, out object value)
        {
            value = null;
            return this.Device != null && this.Device.Properties.TryGetValue(name, out value);
        }
    }
}
