// Stand-in for the host's framework: the automation interfaces and enums that scripts use.
namespace torneTec.PlatformManagement.Automation
{
    public enum PlatformType { PlatformType_DS1103 }

    public enum InterfaceConnectionType { InterfaceConnectionType_Bus, InterfaceConnectionType_Net }

    public enum AssignmentMode { AssignmentMode_PortAddress, AssignmentMode_BoardName, AssignmentMode_SerialNumber }

    public enum ProcessorState { ProcessorState_Unknown, ProcessorState_Running, ProcessorState_Stopped }

    public enum OnlineCalibrationBehavior { OnlineCalibrationBehavior_Upload, OnlineCalibrationBehavior_Download }

    public interface IPmDS1103Assignment
    {
        int PortAddress { get; set; }
        string BoardName { get; set; }
        int SerialNumber { get; set; }
        InterfaceConnectionType ConnectionType { get; set; }
        string NetClient { get; set; }
        AssignmentMode Mode { get; set; }
        bool SupportsAssignmentMode(AssignmentMode Mode);
    }

    public interface IPmDS1103BoardDetails
    {
        double ProcessorTemperature { get; }
        ProcessorState SlaveProcessorState { get; }
        int PortAddress { get; }
        string ProcessorType { get; }
        ProcessorState ProcessorState { get; }
        double ProcessorFrequency { get; }
        int SerialNumber { get; }
        string BoardVersion { get; }
        double BusFrequency { get; }
    }

    public interface IPmDS1103GeneralSettings
    {
        OnlineCalibrationBehavior StartOnlineCalibrationBehavior { get; set; }
        bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior behavior);
    }

    public interface IPmDS1103MemoryInfo
    {
        int LocalRAMSize { get; }
        int GlobalRAMSize { get; }
    }

    public interface IPmDS1103RegisterInfo
    {
        string NetClient { get; set; }
        int PortAddress { get; set; }
        InterfaceConnectionType ConnectionType { get; set; }
        PlatformType Type { get; }
    }
}

namespace torneTec.PlatformManagement.Automation.Internal
{
    public interface IPmStartOnlineCalibrationBehaviorSettings
    {
        bool SupportsStartOnlineCalibrationBehavior(OnlineCalibrationBehavior t);
    }
}
