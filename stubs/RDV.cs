// Stand-in for the host's framework: the assignment and board detail base classes. Board details are read
// from the board through the platform's GetDevicePropertyValue.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesEnums;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.PlatformObjects.RegisterInfo;
using torneTec.PlatformObjects.Common.Resources;
using torneTec.PlatformObjects.PlatformManager;

namespace torneTec.PlatformObjects.RDV
{
    public class AssignmentControllerBase
    {
        public AssignmentControllerBase(PlatformBase platform) { this.Platform = platform; }

        public PlatformBase Platform { get; }
    }

    /// <summary>
    /// Which board is used and how it is reached; starts as the platform's register info holds it.
    /// </summary>
    public class AssignmentBase
    {
        private AssignmentMode m_mode = AssignmentMode.AssignmentMode_PortAddress;

        public AssignmentBase(AssignmentControllerBase controller)
        {
            RegisterInfoBase registerInfo = controller.Platform.RegisterInfo;
            this.PortAddress = registerInfo.PortAddress;
            this.ConnectionType = registerInfo.ConnectionType;
            this.NetClient = registerInfo.NetClient;
        }

        protected int PortAddress { get; set; }

        protected string BoardName { get; set; } = "";

        protected int SerialNumber { get; set; }

        protected InterfaceConnectionType ConnectionType { get; set; }

        protected string NetClient { get; set; }

        protected AssignmentMode Mode
        {
            get { return this.m_mode; }
            set
            {
                if (!this.SupportsAssignmentMode(value)) throw new ArgumentException("Unsupported assignment mode: " + value);
                this.m_mode = value;
            }
        }

        public bool SupportsAssignmentMode(AssignmentMode mode) { return Enum.IsDefined(mode); }

        [Browsable(false)]
        public virtual string BoardNameInternal { get { return this.BoardName; } set { this.BoardName = value; } }

        [Browsable(false)]
        public virtual string PortAddressInternal { get { return "0x" + this.PortAddress.ToString("X"); } set { this.PortAddress = ParseHex(value); } }

        [Browsable(false)]
        public virtual string SerialNumberInternal
        {
            get { return this.SerialNumber.ToString(CultureInfo.InvariantCulture); }
            set { this.SerialNumber = int.Parse(value, CultureInfo.InvariantCulture); }
        }

        [Browsable(false)]
        public virtual string NetClientInternal { get { return this.NetClient; } set { this.NetClient = value; } }

        [Browsable(false)]
        public virtual InterfaceConnectionType ConnectionTypeInternal { get { return this.ConnectionType; } set { this.ConnectionType = value; } }

        /// <summary>
        /// Reads a hex number with or without "0x".
        /// </summary>
        internal static int ParseHex(string text)
        {
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) text = text.Substring(2);
            return int.Parse(text, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// The board's details, each read under the typed member's own name.
    /// </summary>
    public class BoardDetailsBase
    {
        private const string NoValue = "---";

        private readonly PlatformBase m_platform;

        public BoardDetailsBase(PlatformBase platform) { this.m_platform = platform; }

        protected string BoardVersion { get { return this.Read("BoardVersion", text => text); } }

        protected double BusFrequency { get { return this.Read("BusFrequency", ParseDouble); } }

        protected int PortAddress { get { return this.Read("PortAddress", AssignmentBase.ParseHex); } }

        protected double ProcessorFrequency { get { return this.Read("ProcessorFrequency", ParseDouble); } }

        protected string ProcessorType { get { return this.Read("ProcessorType", text => text); } }

        protected int SerialNumber { get { return this.Read("SerialNumber", text => int.Parse(text, CultureInfo.InvariantCulture)); } }

        protected ProcessorState ProcessorState { get { return this.Read("ProcessorState", Enum.Parse<ProcessorState>); } }

        protected ProcessorState SlaveProcessorState { get { return this.Read("SlaveProcessorState", Enum.Parse<ProcessorState>); } }

        protected double ProcessorTemperature { get { return this.Read("ProcessorTemperature", ParseDouble); } }

        [Browsable(false)]
        public virtual string BoardVersionInternal { get { return this.Text("BoardVersion") ?? NoValue; } }

        [Browsable(false)]
        public virtual string BusFrequencyInternal { get { return this.Text("BusFrequency") ?? NoValue; } }

        [Browsable(false)]
        public virtual string PortAddressInternal { get { return this.Text("PortAddress") ?? NoValue; } }

        [Browsable(false)]
        public virtual string ProcessorFrequencyInternal { get { return this.Text("ProcessorFrequency") ?? NoValue; } }

        [Browsable(false)]
        public virtual string ProcessorTypeInternal { get { return this.Text("ProcessorType") ?? NoValue; } }

        [Browsable(false)]
        public virtual string SerialNumberInternal { get { return this.Text("SerialNumber") ?? NoValue; } }

        [Browsable(false)]
        public virtual string ProcessorTemperatureInternal { get { return this.Text("ProcessorTemperature") ?? NoValue; } }

        [Browsable(false)]
        public virtual ProcessorState ProcessorStateInternal { get { return this.State("ProcessorState"); } }

        [Browsable(false)]
        public virtual ProcessorState SlaveProcessorStateInternal { get { return this.State("SlaveProcessorState"); } }

        private static double ParseDouble(string text) { return double.Parse(text, CultureInfo.InvariantCulture); }

        /// <summary>
        /// The board's text of that name, or null when it reports none or is disconnected.
        /// </summary>
        private string Text(string name)
        {
            object value;
            return this.m_platform.GetDevicePropertyValue(name, out value) ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;
        }

        private ProcessorState State(string name)
        {
            ProcessorState state;
            return Enum.TryParse(this.Text(name), out state) ? state : ProcessorState.ProcessorState_Unknown;
        }

        private T Read<T>(string name, Func<string, T> parse)
        {
            if (this.m_platform.ConnectionState == ConnectionState.DisConnected)
            {
                throw new COMException(CommonResources.IDS_EXCEPT_PROP_NOT_READABLE_WHILE_DISCONNECTED);
            }
            string text = this.Text(name);
            try
            {
                if (text != null) return parse(text);
            }
            catch (Exception)
            {
                // Falls through to the invalid value error below.
            }
            throw new COMException(CommonResources.IDS_EXCEPT_PROP_INVALID_INTERNAL_VALUE);
        }
    }
}
