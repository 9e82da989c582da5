/*
 * Adds the DS1103 platform's start-online-calibration behavior to the general settings inherited
 * from GeneralSettingsBase and exposes it to COM automation clients. The interface property and
 * its support query go through a per-instance STAInvoker and then run inside an AutomationFlag
 * scope. The setter additionally honors the AppDomain-wide configuration veto before writing. The
 * same support query is also reachable through IPmStartOnlineCalibrationBehaviorSettings, but that
 * path calls the base directly. Property overrides set property-grid visibility: the calibration
 * behavior is shown and two observer switches are hidden.
 */
namespace torneTec.PlatformObjects {
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    using torneTec.PlatformManagement;
    using torneTec.PlatformManagement.Automation;
    using torneTec.PlatformManagement.Foundation;
    using torneTec.Common.Automation;
    using torneTec.PlatformManagement.Automation.Internal;
    using torneTec.Visualization.PropertyGrid;

    /// <summary>
    /// ComDefaultInterface makes COM clients bind to IPmDS1103GeneralSettings by default.
    /// ExpandableObjectConverter shows the object as an expandable node in a property grid.
    /// </summary>
    [ComVisible(true)]

    [ComDefaultInterface(typeof(IPmDS1103GeneralSettings))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DS1103GeneralSettings : GeneralSettingsBase, IPmDS1103GeneralSettings, IPmStartOnlineCalibrationBehaviorSettings, IRestrictEnumeration {

        #region Constructors
        
        /// <summary>
        /// The platform is handed unchanged to GeneralSettingsBase.
        /// </summary>
        public DS1103GeneralSettings(DS1103Platform device) : base(device) { }

        #endregion

        #region IPmDS1103GeneralSettings implementation

        OnlineCalibrationBehavior IPmDS1103GeneralSettings.StartOnlineCalibrationBehavior {
            get {
                // When invocation is required, the lambda re-enters this getter through the
                // invoker, and the lower branch does the read.
                if (m_STAInvoker.InvokeRequired) {
                    return m_STAInvoker.Call<OnlineCalibrationBehavior>(new STAInvoker.STACallWrapper<OnlineCalibrationBehavior>(() => ((IPmDS1103GeneralSettings)this).StartOnlineCalibrationBehavior));
                }
                using (new AutomationFlag(true)) {
                    return StartOnlineCalibrationBehavior;
                }
            }
            set {
                if (m_STAInvoker.InvokeRequired) {
                    m_STAInvoker.Call<OnlineCalibrationBehavior>(new STAInvoker.STACallWrapperVoid<OnlineCalibrationBehavior>(v => ((IPmDS1103GeneralSettings)this).StartOnlineCalibrationBehavior = v), value);
                } else {
                    using (new AutomationFlag(true)) {
                        // The veto rule matches the assignment properties. Only an entry of the
                        // form {false, string} blocks the write, throwing
                        // InvalidOperationException with that string as its message.
                        var allowed = AppDomain.CurrentDomain.GetData("torneTec.PlatformManagement.Automation.ConfigurationAllowed") as object[];

                        if (allowed != null) {
                            if (allowed.Length == 2 && allowed[0] is bool && (bool)allowed[0] == false) {
                                var reason = allowed[1] as string;
                                if (reason != null) {
                                    throw new InvalidOperationException(reason);
                                }
                            }
                        }
                        StartOnlineCalibrationBehavior = value;
                    }
                }
            }
        }

        bool IPmDS1103GeneralSettings.SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior) {
            if (m_STAInvoker.InvokeRequired) {
                return m_STAInvoker.Call<bool, OnlineCalibrationBehavior>(new STAInvoker.STACallWrapper<bool, OnlineCalibrationBehavior>(((IPmDS1103GeneralSettings)this).SupportsStartOnlineCalibrationBehavior), behavior);
            }
            using (new AutomationFlag(true)) {
                // Calling through base. always runs the base class's implementation, even if a
                // derived class overrides this method.
                return base.SupportsStartOnlineCalibrationBehavior(behavior);
            }
        }
        
        #endregion

        #region Internal properties

        [Browsable(true)]
        public override OnlineCalibrationBehavior StartOnlineCalibrationBehavior { get { return base.StartOnlineCalibrationBehavior; } set { base.StartOnlineCalibrationBehavior = value; } }

        /// <summary>
        /// Browsable(false) hides this switch and the next from a property grid. Both still forward
        /// to the base and stay settable from code.
        /// </summary>
        [Browsable(false)]
        public override bool EnableVariableObserver { get { return base.EnableVariableObserver; } set { base.EnableVariableObserver = value; } }
        
        [Browsable(false)]
        public override bool EnableObserveMeasurementsOnline { get { return base.EnableObserveMeasurementsOnline; } set { base.EnableObserveMeasurementsOnline = value; } }

        #endregion

        #region IPmStartOnlineCalibrationBehaviorSettings implementation

        /// <summary>
        /// Unlike the IPmDS1103GeneralSettings version, this path skips both the invoker and the
        /// AutomationFlag scope, calling the base on whatever thread the caller is on.
        /// </summary>
        bool IPmStartOnlineCalibrationBehaviorSettings.SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior t) {
            return base.SupportsStartOnlineCalibrationBehavior(t);
        }

        #endregion

        #region STA Invoker
       
        /// <summary>
        /// Each instance creates its own invoker, which both IPmDS1103GeneralSettings members
        /// consult.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();
        
        #endregion
    }
}
