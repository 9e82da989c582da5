/*
 * Presents read-only DS1103 board information to COM automation clients through
 * IPmDS1103BoardDetails. This covers version, bus and processor frequencies, processor type, main
 * and slave processor states, temperature, port address and serial number. Each interface getter
 * asks a per-instance STAInvoker whether invocation is required. If so, it hands over a lambda
 * that re-enters the same getter; otherwise it reads the class's own property of that name inside
 * an AutomationFlag scope. The getter-only *Internal overrides forward to BoardDetailsBase and
 * carry Browsable(true) for property grids. Nothing here writes state, so no configuration gate is
 * read.
 */
namespace torneTec.PlatformObjects {
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.Automation;
    using torneTec.PlatformObjects.RDV;
    using torneTec.PlatformManagement.Automation;

    /// <summary>
    /// ComDefaultInterface makes COM clients bind to IPmDS1103BoardDetails by default.
    /// </summary>
    [ComVisible(true)]

    [ComDefaultInterface(typeof(IPmDS1103BoardDetails))]
    public class DS1103BoardDetails : BoardDetailsBase, IPmDS1103BoardDetails {
        #region Constructors

        /// <summary>
        /// The platform passed in is handed unchanged to BoardDetailsBase, where the board values
        /// below are read.
        /// </summary>
        public DS1103BoardDetails(DS1103Platform device) : base(device) { }

        #endregion

        #region Internal properties

        /// <summary>
        /// These overrides replace only the getters and forward them to the base. Their effect here
        /// is the Browsable(true) attribute, which lists each value in a property grid.
        /// </summary>
        [Browsable(true)]
        public override string BoardVersionInternal { get { return base.BoardVersionInternal; } }

        [Browsable(true)]
        public override string BusFrequencyInternal { get { return base.BusFrequencyInternal; } }

        [Browsable(true)]
        public override string PortAddressInternal { get { return base.PortAddressInternal; } }

        [Browsable(true)]
        public override string ProcessorFrequencyInternal { get { return base.ProcessorFrequencyInternal; } }

        [Browsable(true)]
        public override string ProcessorTypeInternal { get { return base.ProcessorTypeInternal; } }

        [Browsable(true)]
        public override string SerialNumberInternal { get { return base.SerialNumberInternal; } }

        [Browsable(true)]
        public override ProcessorState ProcessorStateInternal { get { return base.ProcessorStateInternal; } }

        [Browsable(true)]
        public override ProcessorState SlaveProcessorStateInternal { get { return base.SlaveProcessorStateInternal; } }

        /// <summary>
        /// The browsable temperature is a string, while the automation interface returns the same
        /// quantity as a double.
        /// </summary>
        [Browsable(true)]
        public override string ProcessorTemperatureInternal { get { return base.ProcessorTemperatureInternal; } }

        #endregion

        #region IPmDS1103BoardDetails implementation

        /// <summary>
        /// The interface member is explicit, so the bare ProcessorTemperature below reads the
        /// class's other property instead of recursing. Only the lambda re-enters this getter.
        /// </summary>
        double IPmDS1103BoardDetails.ProcessorTemperature {
            get {
                // When invocation is required, the lambda runs this getter again through the
                // invoker, where the lower branch does the read. The early return stops the read
                // from also happening on the calling thread.
                if (m_STAInvoker.InvokeRequired) {
                    return m_STAInvoker.Call<double>(new STAInvoker.STACallWrapper<double>(() => ((IPmDS1103BoardDetails)this).ProcessorTemperature));
                }
                // The read runs inside an AutomationFlag scope created with true, which the using
                // block disposes even if the read throws.
                using (new AutomationFlag(true)) {
                    return ProcessorTemperature;
                }
            }
        }

        /// <summary>
        /// Uses the same marshal-then-flag pattern, returning the slave processor's state.
        /// </summary>
        ProcessorState IPmDS1103BoardDetails.SlaveProcessorState {
            get {
                if (m_STAInvoker.InvokeRequired) {
                    return m_STAInvoker.Call<ProcessorState>(new STAInvoker.STACallWrapper<ProcessorState>(() => ((IPmDS1103BoardDetails)this).SlaveProcessorState));
                }
                using (new AutomationFlag(true)) {
                    return SlaveProcessorState;
                }
            }
        }

        /// <summary>
        /// Uses the same pattern. The port address comes back as an int here, while
        /// PortAddressInternal above is a string.
        /// </summary>
        int IPmDS1103BoardDetails.PortAddress {
            get {
                if (m_STAInvoker.InvokeRequired) {
                    return m_STAInvoker.Call<int>(new STAInvoker.STACallWrapper<int>(() => ((IPmDS1103BoardDetails)this).PortAddress));
                }
                using (new AutomationFlag(true)) {
                    return PortAddress;
                }
            }
        }

        string IPmDS1103BoardDetails.ProcessorType {
            get {
                if (m_STAInvoker.InvokeRequired) {
                    return m_STAInvoker.Call<string>(new STAInvoker.STACallWrapper<string>(() => ((IPmDS1103BoardDetails)this).ProcessorType));
                }
                using (new AutomationFlag(true)) {
                    return ProcessorType;
                }
            }
        }

        /// <summary>
        /// Uses the same pattern for the main processor's state, using the same ProcessorState enum
        /// as the slave getter.
        /// </summary>
        ProcessorState IPmDS1103BoardDetails.ProcessorState {
            get {
                if (m_STAInvoker.InvokeRequired) {
                    return m_STAInvoker.Call<ProcessorState>(new STAInvoker.STACallWrapper<ProcessorState>(() => ((IPmDS1103BoardDetails)this).ProcessorState));
                }
                using (new AutomationFlag(true)) {
                    return ProcessorState;
                }
            }
        }

        double IPmDS1103BoardDetails.ProcessorFrequency {
            get {
                if (m_STAInvoker.InvokeRequired) {
                    return m_STAInvoker.Call<double>(new STAInvoker.STACallWrapper<double>(() => ((IPmDS1103BoardDetails)this).ProcessorFrequency));
                }
                using (new AutomationFlag(true)) {
                    return ProcessorFrequency;
                }
            }
        }

        /// <summary>
        /// Uses the same pattern, with the serial number typed as int for automation.
        /// </summary>
        int IPmDS1103BoardDetails.SerialNumber {
            get {
                if (m_STAInvoker.InvokeRequired) {
                    return m_STAInvoker.Call<int>(new STAInvoker.STACallWrapper<int>(() => ((IPmDS1103BoardDetails)this).SerialNumber));
                }
                using (new AutomationFlag(true)) {
                    return SerialNumber;
                }
            }
        }

        string IPmDS1103BoardDetails.BoardVersion {
            get {
                if (m_STAInvoker.InvokeRequired) {
                    return m_STAInvoker.Call<string>(new STAInvoker.STACallWrapper<string>(() => ((IPmDS1103BoardDetails)this).BoardVersion));
                }
                using (new AutomationFlag(true)) {
                    return BoardVersion;
                }
            }
        }

        /// <summary>
        /// Uses the same pattern. This is the last of the nine getters and returns the bus
        /// frequency as a double.
        /// </summary>
        double IPmDS1103BoardDetails.BusFrequency {
            get {
                if (m_STAInvoker.InvokeRequired) {
                    return m_STAInvoker.Call<double>(new STAInvoker.STACallWrapper<double>(() => ((IPmDS1103BoardDetails)this).BusFrequency));
                }
                using (new AutomationFlag(true)) {
                    return BusFrequency;
                }
            }
        }

        #endregion

        #region STA Invoker
       
        /// <summary>
        /// Each instance creates its own invoker, which all nine interface getters above consult.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        
        #endregion

    }
}
