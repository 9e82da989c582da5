/*
 * Exposes a DS1103 assignment's connection settings to COM automation clients through
 * IPmDS1103Assignment, on top of the state held in AssignmentBase. Every interface member first
 * asks a per-instance STAInvoker whether invocation is required. If it is, the member hands the
 * invoker a lambda that re-enters that same member. Otherwise it does the work inside an
 * AutomationFlag scope and forwards to the class's own member of the same name. Setters also read
 * an AppDomain-wide entry that can veto configuration with a reason message before any value is
 * written. The overridden *Internal properties only forward to the base so they can carry
 * Browsable(true) for property grids.
 */
namespace torneTec.PlatformObjects {
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using torneTec.Common.Automation;
    using torneTec.PlatformObjects.RDV;
    using torneTec.PlatformManagement.Automation;

    /// <summary>
    /// ComDefaultInterface makes COM clients bind to IPmDS1103Assignment by default, and
    /// ExpandableObjectConverter lets a property grid show this object as an expandable node of its
    /// properties.
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IPmDS1103Assignment))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DS1103Assignment : AssignmentBase, IPmDS1103Assignment {
        #region Constructors

        /// <summary>
        /// The controller is passed unchanged to AssignmentBase, which holds all the state that the
        /// wrappers below read and write.
        /// </summary>
        public DS1103Assignment(AssignmentControllerBase assignmentController) : base(assignmentController) { }

        #endregion
        #region IPmDS1103Assignment implementation

        /// <summary>
        /// The interface member is implemented explicitly, so the bare name PortAddress in the
        /// accessors resolves to the class's other PortAddress and not back to this member. Only
        /// the lambda, through its interface cast, deliberately re-enters this one.
        /// </summary>
        int IPmDS1103Assignment.PortAddress {
            get {
                // When invocation is required, the lambda routes the read through the invoker back
                // into this getter, where it runs in the lower branch. Returning here keeps the
                // read from also running on the calling thread.
                if (m_STAInvoker.InvokeRequired) {
                    return m_STAInvoker.Call<int>(new STAInvoker.STACallWrapper<int>(() => ((IPmDS1103Assignment)this).PortAddress));
                }
                // The read runs inside an AutomationFlag scope created with true, and the using
                // block disposes that scope even if the getter throws.
                using (new AutomationFlag(true)) {
                    return PortAddress;
                }
            }
            set {
                // Marshals the same way as the getter: the value goes to the invoker as the
                // lambda's argument, and the setter then runs again through the else branch.
                if (m_STAInvoker.InvokeRequired) {
                    m_STAInvoker.Call<int>(new STAInvoker.STACallWrapperVoid<int>(v => ((IPmDS1103Assignment)this).PortAddress = v), value);
                } else {
                    using (new AutomationFlag(true)) {
                        // The gate is read from AppDomain-wide data on every write, so a change to
                        // that entry affects the next set without touching this object.
                        var allowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];
                      
                        if (allowed != null) {
                            // Only a two-element array whose first item is the boolean false
                            // blocks the write, and only when its second item is a string. For
                            // example, {false, "Busy"} throws InvalidOperationException("Busy").
                            // By contrast, {true, "Busy"}, {false, null}, a one-element array, a
                            // non-array value or a missing entry all let the write through.
                            if (allowed.Length == 2 && allowed[0] is bool && (bool)allowed[0] == false) {
                                var reason = allowed[1] as string;
                                if (reason != null) {
                                    throw new InvalidOperationException(reason);
                                }
                            }
                        }
                        // The write is reached only after the gate passes, so a vetoed set throws
                        // and leaves the value unchanged.
                        PortAddress = value;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same marshal, flag and configuration-gate pattern as PortAddress, forwarding to
        /// the class's BoardName.
        /// </summary>
        string IPmDS1103Assignment.BoardName {
            get {
                if (m_STAInvoker.InvokeRequired) {
                    return m_STAInvoker.Call<string>(new STAInvoker.STACallWrapper<string>(() => ((IPmDS1103Assignment)this).BoardName));
                }
                using (new AutomationFlag(true)) {
                    return BoardName;
                }
            }
            set {
                if (m_STAInvoker.InvokeRequired) {
                    m_STAInvoker.Call<string>(new STAInvoker.STACallWrapperVoid<string>(v => ((IPmDS1103Assignment)this).BoardName = v), value);
                } else {
                    using (new AutomationFlag(true)) {
                        var allowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];

                        if (allowed != null) {
                            if (allowed.Length == 2 && allowed[0] is bool && (bool)allowed[0] == false) {
                                var reason = allowed[1] as string;
                                if (reason != null) {
                                    throw new InvalidOperationException(reason);
                                }
                            }
                        }
                        BoardName = value;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same pattern with an int value. The browsable SerialNumberInternal below is a
        /// string, so the typed value travels only through this member.
        /// </summary>
        int IPmDS1103Assignment.SerialNumber {
            get {
                if (m_STAInvoker.InvokeRequired) {
                    return m_STAInvoker.Call<int>(new STAInvoker.STACallWrapper<int>(() => ((IPmDS1103Assignment)this).SerialNumber));
                }
                using (new AutomationFlag(true)) {
                    return SerialNumber;
                }
            }
            set {
                if (m_STAInvoker.InvokeRequired) {
                    m_STAInvoker.Call<int>(new STAInvoker.STACallWrapperVoid<int>(v => ((IPmDS1103Assignment)this).SerialNumber = v), value);
                } else {
                    using (new AutomationFlag(true)) {
                        var allowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];

                        if (allowed != null) {
                            if (allowed.Length == 2 && allowed[0] is bool && (bool)allowed[0] == false) {
                                var reason = allowed[1] as string;
                                if (reason != null) {
                                    throw new InvalidOperationException(reason);
                                }
                            }
                        }
                        SerialNumber = value;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same pattern for the connection type. It shares its enum type with the
        /// browsable ConnectionTypeInternal override.
        /// </summary>
        InterfaceConnectionType IPmDS1103Assignment.ConnectionType {
            get {
                if (m_STAInvoker.InvokeRequired) {
                    return m_STAInvoker.Call<InterfaceConnectionType>(new STAInvoker.STACallWrapper<InterfaceConnectionType>(() => ((IPmDS1103Assignment)this).ConnectionType));
                }
                using (new AutomationFlag(true)) {
                    return ConnectionType;
                }
            }
            set {
                if (m_STAInvoker.InvokeRequired) {
                    m_STAInvoker.Call<InterfaceConnectionType>(new STAInvoker.STACallWrapperVoid<InterfaceConnectionType>(v => ((IPmDS1103Assignment)this).ConnectionType = v), value);
                } else {
                    using (new AutomationFlag(true)) {
                        var allowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];

                        if (allowed != null) {
                            if (allowed.Length == 2 && allowed[0] is bool && (bool)allowed[0] == false) {
                                var reason = allowed[1] as string;
                                if (reason != null) {
                                    throw new InvalidOperationException(reason);
                                }
                            }
                        }
                        ConnectionType = value;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same pattern for NetClient. Null is not checked here, so a null string reaches
        /// the class's property unchanged once the gate passes.
        /// </summary>
        string IPmDS1103Assignment.NetClient {
            get {
                if (m_STAInvoker.InvokeRequired) {
                    return m_STAInvoker.Call<string>(new STAInvoker.STACallWrapper<string>(() => ((IPmDS1103Assignment)this).NetClient));
                }
                using (new AutomationFlag(true)) {
                    return NetClient;
                }
            }
            set {
                if (m_STAInvoker.InvokeRequired) {
                    m_STAInvoker.Call<string>(new STAInvoker.STACallWrapperVoid<string>(v => ((IPmDS1103Assignment)this).NetClient = v), value);
                } else {
                    using (new AutomationFlag(true)) {
                        var allowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];

                        if (allowed != null) {
                            if (allowed.Length == 2 && allowed[0] is bool && (bool)allowed[0] == false) {
                                var reason = allowed[1] as string;
                                if (reason != null) {
                                    throw new InvalidOperationException(reason);
                                }
                            }
                        }
                        NetClient = value;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same pattern for the assignment mode.
        /// </summary>
        AssignmentMode IPmDS1103Assignment.Mode {
            get {
                if (m_STAInvoker.InvokeRequired) {
                    return m_STAInvoker.Call<AssignmentMode>(new STAInvoker.STACallWrapper<AssignmentMode>(() => ((IPmDS1103Assignment)this).Mode));
                }
                using (new AutomationFlag(true)) {
                    return Mode;
                }
            }
            set {
                if (m_STAInvoker.InvokeRequired) {
                    m_STAInvoker.Call<AssignmentMode>(new STAInvoker.STACallWrapperVoid<AssignmentMode>(v => ((IPmDS1103Assignment)this).Mode = v), value);
                } else {
                    using (new AutomationFlag(true)) {
                        var allowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];

                        if (allowed != null) {
                            if (allowed.Length == 2 && allowed[0] is bool && (bool)allowed[0] == false) {
                                var reason = allowed[1] as string;
                                if (reason != null) {
                                    throw new InvalidOperationException(reason);
                                }
                            }
                        }
                        Mode = value;
                    }
                }
            }
        }

        /// <summary>
        /// The parameter named Mode shadows the Mode property. Inside this method, Mode is
        /// therefore the caller's argument and not the current mode.
        /// </summary>
        bool IPmDS1103Assignment.SupportsAssignmentMode(AssignmentMode Mode) {
            if (m_STAInvoker.InvokeRequired) {
                // Uses the two-type-parameter Call overload with this interface method group as
                // the wrapper, so the argument travels with the marshaled call.
                return m_STAInvoker.Call<bool, AssignmentMode>(new STAInvoker.STACallWrapper<bool, AssignmentMode>(((IPmDS1103Assignment)this).SupportsAssignmentMode), Mode);
            }
            // This is only a query, so it takes the AutomationFlag scope but no configuration
            // gate.
            using (new AutomationFlag(true)) {
                return SupportsAssignmentMode(Mode);
            }
        }

        #endregion

        #region STA Invoker
       
        /// <summary>
        /// Each instance creates its own invoker, and every interface member of this class consults
        /// it before doing any work.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        
        #endregion

        #region Internal properties

        /// <summary>
        /// This override and the four below add only Browsable(true). Get and set both forward
        /// straight to the base, so the values a property grid edits are the same ones the base
        /// stores.
        /// </summary>
        [Browsable(true)]
        public override string BoardNameInternal { get { return base.BoardNameInternal; } set { base.BoardNameInternal = value; } }

        [Browsable(true)]
        public override string PortAddressInternal { get { return base.PortAddressInternal; } set { base.PortAddressInternal = value; } }

        [Browsable(true)]
        public override string SerialNumberInternal { get { return base.SerialNumberInternal; } set { base.SerialNumberInternal = value; } }

        [Browsable(true)]
        public override string NetClientInternal { get { return base.NetClientInternal; } set { base.NetClientInternal = value; } }

        [Browsable(true)]
        public override InterfaceConnectionType ConnectionTypeInternal { get { return base.ConnectionTypeInternal; } set { base.ConnectionTypeInternal = value; } }

        #endregion

    }
}
