// Stand-in for the host's framework: the general settings base class.
using System;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.PlatformManager;

namespace torneTec.PlatformManagement
{
    public class GeneralSettingsBase
    {
        private OnlineCalibrationBehavior m_startOnlineCalibrationBehavior = OnlineCalibrationBehavior.OnlineCalibrationBehavior_Upload;

        public GeneralSettingsBase(PlatformBase platform) { }

        public virtual OnlineCalibrationBehavior StartOnlineCalibrationBehavior
        {
            get { return this.m_startOnlineCalibrationBehavior; }
            set
            {
                if (!this.SupportsStartOnlineCalibrationBehavior(value)) throw new ArgumentException("Unsupported online calibration behavior: " + value);
                this.m_startOnlineCalibrationBehavior = value;
            }
        }

        public bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior) { return Enum.IsDefined(behavior); }

        public virtual bool EnableVariableObserver { get; set; }

        public virtual bool EnableObserveMeasurementsOnline { get; set; }
    }
}
