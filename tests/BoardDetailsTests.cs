/*
 * Checks DS1103 board details, and memory info when disconnected, from two sides: the typed values
 * a script reads through the automation interfaces, and the Internal members the grid reads. Each
 * platform comes from PlatformTests.Connected, which gives it a board reporting the given values,
 * or no board when none are given.
 */
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.Common.Resources;
using Xunit;

public class BoardDetailsTests
{
    [Fact]
    public void ConnectedBoardsDetailsAreTypedForScriptsAndTextForTheGrid()
    {
        // The board reports every value as text, so script reads must parse it: "0x300" comes back
        // as 768, "33.3" as 33.3 in the invariant culture and "ProcessorState_Running" as that
        // enum member, while the Internal members return the text unchanged.
        var platform = PlatformTests.Connected(("BoardVersion", "DS1103-07"), ("BusFrequency", "33.3"), ("PortAddress", "0x300"),
            ("ProcessorFrequency", "1000"), ("ProcessorType", "PPC750GX"), ("SerialNumber", "4711"),
            ("ProcessorState", "ProcessorState_Running"), ("SlaveProcessorState", "ProcessorState_Stopped"), ("ProcessorTemperature", "41.5"));
        IPmDS1103BoardDetails details = platform.BoardDetails;

        Assert.Equal(("DS1103-07", 33.3, 0x300, 1000.0, "PPC750GX", 4711, ProcessorState.ProcessorState_Running, ProcessorState.ProcessorState_Stopped, 41.5),
            (details.BoardVersion, details.BusFrequency, details.PortAddress, details.ProcessorFrequency, details.ProcessorType,
             details.SerialNumber, details.ProcessorState, details.SlaveProcessorState, details.ProcessorTemperature));
        Assert.Equal(("0x300", "41.5", ProcessorState.ProcessorState_Stopped),
            (platform.BoardDetails.PortAddressInternal, platform.BoardDetails.ProcessorTemperatureInternal, platform.BoardDetails.SlaveProcessorStateInternal));
    }

    [Fact]
    public void DisconnectedBoardRefusesScriptReadsAndTheGridShowsPlaceholders()
    {
        // No values means no device, so the platform counts as disconnected.
        var platform = PlatformTests.Connected();
        IPmDS1103BoardDetails details = platform.BoardDetails;
        IPmDS1103MemoryInfo memoryInfo = platform.MemoryInfo;

        Assert.Equal(CommonResources.IDS_EXCEPT_PROP_NOT_READABLE_WHILE_DISCONNECTED, Assert.Throws<COMException>(() => details.ProcessorFrequency).Message);
        Assert.Equal(CommonResources.IDS_EXCEPT_PROP_NOT_READABLE_WHILE_DISCONNECTED, Assert.Throws<COMException>(() => memoryInfo.LocalRAMSize).Message);
        // Grid members do not throw here: text falls back to "---", and a processor state with no
        // text falls back to ProcessorState_Unknown.
        Assert.Equal(("---", ProcessorState.ProcessorState_Unknown, "---"),
            (platform.BoardDetails.ProcessorFrequencyInternal, platform.BoardDetails.ProcessorStateInternal, platform.MemoryInfo.LocalRAMSizeInternal));
    }
}
