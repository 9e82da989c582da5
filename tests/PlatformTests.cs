using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects;
using Xunit;

// The configuration lock is an AppDomain slot that every test's writes read.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlatformTests
{
    /// <summary>
    /// A platform as the host creates it, connected to a board reporting the given values when any are given.
    /// </summary>
    internal static DS1103Platform Connected(params (string Name, object Value)[] values)
    {
        var platform = new DS1103Platform("DS1103", new DS1103RegisterInfo());
        if (values.Length > 0)
        {
            platform.Device = new DEVICELib.Device();
            foreach (var (name, value) in values) platform.Device.Properties[name] = value;
        }
        return platform;
    }

    [Fact]
    public void PlatformHandsOnItsPartsJoinedToItself()
    {
        IPmDS1103MemoryInfo memoryInfo = Connected(("GlobalRAMSize", "32 MByte")).MemoryInfo;

        Assert.Equal(32 * 1024 * 1024, memoryInfo.GlobalRAMSize);
    }
}
