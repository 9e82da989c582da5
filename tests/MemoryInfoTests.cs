/*
 * Checks how the DS1103 memory info turns sizes that the board reports as text, such as "32
 * MByte", into byte counts for scripts, and what the grid shows instead. Text that cannot be read
 * makes a script read throw a COMException with the invalid-value resource text, while the grid's
 * Internal members show "---". UpdateGUI is expected to raise PropertyChanged for both Internal
 * members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.Common.Resources;
using Xunit;

public class MemoryInfoTests
{
    [Fact]
    public void ScriptReadsSizesInBytesAndTheGridShowsTheBoardsText()
    {
        var platform = PlatformTests.Connected(("GlobalRAMSize", "32 MByte"), ("LocalRAMSize", "2 MByte"));
        IPmDS1103MemoryInfo memoryInfo = platform.MemoryInfo;

        // Units are binary multiples: 32 × 1048576 = 33554432 and 2 × 1048576 = 2097152.
        Assert.Equal((33554432, 2097152), (memoryInfo.GlobalRAMSize, memoryInfo.LocalRAMSize));
        Assert.Equal(("32 MByte", "2 MByte"), (platform.MemoryInfo.GlobalRAMSizeInternal, platform.MemoryInfo.LocalRAMSizeInternal));
    }

    /// <summary>
    /// The unit is matched in any letter case: 512 × 1024 = 524288, 16 × 1048576 = 16777216, 1 ×
    /// 1073741824 = 1073741824.
    /// </summary>
    [Theory]
    [InlineData("512 kbyte", 524288)]
    [InlineData("16 MBYTE", 16777216)]
    [InlineData("1 GByte", 1073741824)]
    public void SizesAreReadInEachUnitInAnyCase(string text, int bytes)
    {
        IPmDS1103MemoryInfo memoryInfo = PlatformTests.Connected(("LocalRAMSize", text)).MemoryInfo;

        Assert.Equal(bytes, memoryInfo.LocalRAMSize);
    }

    /// <summary>
    /// A placeholder, a number without a unit, the unit Byte, and 2 GByte = 2147483648 (one past
    /// int.MaxValue) must all fail the same way.
    /// </summary>
    [Theory]
    [InlineData("---")]
    [InlineData("32")]
    [InlineData("32 Byte")]
    [InlineData("2 GByte")] // does not fit an int
    public void SizesThatCannotBeReadReachScriptsAsInvalidValue(string text)
    {
        IPmDS1103MemoryInfo memoryInfo = PlatformTests.Connected(("GlobalRAMSize", text)).MemoryInfo;

        var error = Assert.Throws<COMException>(() => memoryInfo.GlobalRAMSize);
        Assert.Equal(CommonResources.IDS_EXCEPT_PROP_INVALID_INTERNAL_VALUE, error.Message);
    }

    [Theory]
    [InlineData("-")]
    [InlineData("")]
    [InlineData(null)] // the board reports no value
    public void GridShowsPlaceholderForAnUnknownSize(string text)
    {
        // For the null case the board still reports LocalRAMSize, so a device exists and only
        // GlobalRAMSize is missing; with no values at all the platform would be disconnected
        // instead.
        var platform = text == null ? PlatformTests.Connected(("LocalRAMSize", "2 MByte")) : PlatformTests.Connected(("GlobalRAMSize", text));

        Assert.Equal("---", platform.MemoryInfo.GlobalRAMSizeInternal);
    }

    [Fact]
    public void FailingReadIsHiddenFromTheGridButReachesScripts()
    {
        // The value is an int rather than text, which makes the read fail in a way other than
        // parsing.
        var platform = PlatformTests.Connected(("GlobalRAMSize", 42));

        Assert.Equal("---", platform.MemoryInfo.GlobalRAMSizeInternal);
        // Scripts get the InvalidCastException itself, not the invalid-value COMException; the
        // cast to the interface reaches the script-side member.
        Assert.Throws<InvalidCastException>(() => ((IPmDS1103MemoryInfo)platform.MemoryInfo).GlobalRAMSize);
    }

    [Fact]
    public void UpdateGUIAsksViewsToReReadBothSizes()
    {
        var memoryInfo = PlatformTests.Connected().MemoryInfo;
        var names = new List<string>();
        memoryInfo.PropertyChanged += (sender, e) => names.Add(e.PropertyName);

        memoryInfo.UpdateGUI();

        // The comparison is ordered, so Global must be raised before Local; it holds even on a
        // disconnected platform.
        Assert.Equal(new[] { "GlobalRAMSizeInternal", "LocalRAMSizeInternal" }, names);
    }
}
