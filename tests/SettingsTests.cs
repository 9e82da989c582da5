/*
 * Tests the DS1103 assignment and general settings, both as typed interface properties and as the
 * string properties that the grid lists. Every value write is a named entry in one table. The
 * whole table is applied in order for the round-trip tests, and single entries feed the lock
 * theory through Writes. ScriptView turns all the written values into one string to compare. The
 * lock tests put a value in an AppDomain data slot and always clear it in a finally block, because
 * the slot is shared by the whole process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformManagement.Automation.Internal;
using torneTec.PlatformObjects;
using Xunit;

/// <summary>
/// The assignment and the general settings: the values a script or the grid sets, and the host's lock on them.
/// </summary>
public class SettingsTests
{
    /// <summary>
    /// The tests store an object array of the flag and the reason under this key, and null to clear
    /// it.
    /// </summary>
    private const string LockSlot = "torneTec.PlatformManagement.Automation.ConfigurationAllowed";

    /// <summary>
    /// What ScriptView reads after all the writes below.
    /// </summary>
    private const string AllWritten = "784 Board2 4711 InterfaceConnectionType_Net rack1 AssignmentMode_SerialNumber OnlineCalibrationBehavior_Download";

    /// <summary>
    /// Keyed by the property each entry sets, so a theory can pick one write by name. Each entry
    /// casts to the interface that carries the setter.
    /// </summary>
    private static readonly Dictionary<string, Action<DS1103Platform>> s_writes = new Dictionary<string, Action<DS1103Platform>>
    {
        ["PortAddress"] = platform => ((IPmDS1103Assignment)platform.Assignment).PortAddress = 0x310,
        ["BoardName"] = platform => ((IPmDS1103Assignment)platform.Assignment).BoardName = "Board2",
        ["SerialNumber"] = platform => ((IPmDS1103Assignment)platform.Assignment).SerialNumber = 4711,
        ["ConnectionType"] = platform => ((IPmDS1103Assignment)platform.Assignment).ConnectionType = InterfaceConnectionType.InterfaceConnectionType_Net,
        ["NetClient"] = platform => ((IPmDS1103Assignment)platform.Assignment).NetClient = "rack1",
        ["Mode"] = platform => ((IPmDS1103Assignment)platform.Assignment).Mode = AssignmentMode.AssignmentMode_SerialNumber,
        ["StartOnlineCalibrationBehavior"] = platform =>
            ((IPmDS1103GeneralSettings)platform.GeneralSettings).StartOnlineCalibrationBehavior = OnlineCalibrationBehavior.OnlineCalibrationBehavior_Download,
    };

    /// <summary>
    /// Yields one row per table key, so the lock theory runs once for each of the seven writes.
    /// </summary>
    public static IEnumerable<object[]> Writes { get { return s_writes.Keys.Select(name => new object[] { name }); } }

    /// <summary>
    /// Every value that the writes above set, as a script reads them.
    /// </summary>
    private static string ScriptView(DS1103Platform platform)
    {
        IPmDS1103Assignment assignment = platform.Assignment;
        // string.Join formats each value with ToString. The port address 0x310 therefore appears
        // as decimal 784, and the enums appear by member name.
        return string.Join(" ", assignment.PortAddress, assignment.BoardName, assignment.SerialNumber, assignment.ConnectionType,
            assignment.NetClient, assignment.Mode, ((IPmDS1103GeneralSettings)platform.GeneralSettings).StartOnlineCalibrationBehavior);
    }

    [Fact]
    public void ScriptAndGridSetTheSameAssignment()
    {
        var platform = PlatformTests.Connected();
        foreach (var write in s_writes.Values) write(platform);
        DS1103Assignment grid = platform.Assignment;

        Assert.Equal(AllWritten, ScriptView(platform));
        // The grid properties are strings. The same port reads as hex "0x310" here, while the
        // script view shows it as 784.
        Assert.Equal(("0x310", "Board2", "4711", "rack1", InterfaceConnectionType.InterfaceConnectionType_Net),
            (grid.PortAddressInternal, grid.BoardNameInternal, grid.SerialNumberInternal, grid.NetClientInternal, grid.ConnectionTypeInternal));
        // A string written on the grid side must show up as the integer 42 through the interface.
        grid.SerialNumberInternal = "42";
        Assert.Equal(42, ((IPmDS1103Assignment)grid).SerialNumber);
        // Mode is not among the expected names, although the script can set it.
        Assert.Equal(new[] { "BoardNameInternal", "ConnectionTypeInternal", "NetClientInternal", "PortAddressInternal", "SerialNumberInternal" },
            PlatformTests.GridNames(grid));
    }

    [Fact]
    public void GridListsOnlyStartOnlineCalibrationBehaviorOfTheGeneralSettings()
    {
        var platform = PlatformTests.Connected();
        s_writes["StartOnlineCalibrationBehavior"](platform);

        Assert.Equal(new[] { "StartOnlineCalibrationBehavior" }, PlatformTests.GridNames(platform.GeneralSettings));
        Assert.Equal(OnlineCalibrationBehavior.OnlineCalibrationBehavior_Download, platform.GeneralSettings.StartOnlineCalibrationBehavior);
    }

    [Theory]
    [MemberData(nameof(Writes))]
    public void LockedWriteIsRefusedWithTheHostsReasonAndChangesNothing(string write)
    {
        var platform = PlatformTests.Connected();
        string before = ScriptView(platform);
        // A false flag together with a reason is the only case expected to block writes.
        AppDomain.CurrentDomain.SetData(LockSlot, new object[] { false, "An experiment is running." });
        try
        {
            var error = Assert.Throws<InvalidOperationException>(() => s_writes[write](platform));
            // The host's reason becomes the exception message word for word.
            Assert.Equal("An experiment is running.", error.Message);
        }
        finally
        {
            // Clearing in finally keeps a failed assertion from leaving later tests locked.
            AppDomain.CurrentDomain.SetData(LockSlot, null);
        }
        // The refused write must leave every value as it was before the lock.
        Assert.Equal(before, ScriptView(platform));
    }

    [Theory]
    [InlineData(true, "x")]
    [InlineData(false, null)]
    [InlineData(null, null)] // no slot
    public void LockLetsWritesThroughUnlessItHoldsFalseAndAReason(bool? allowed, string reason)
    {
        var platform = PlatformTests.Connected();
        // A null flag means the slot is cleared rather than filled with an array.
        AppDomain.CurrentDomain.SetData(LockSlot, allowed == null ? null : new object[] { allowed, reason });
        try
        {
            // All three cases, true with a reason, false without one, and no slot, must let every
            // write through.
            foreach (var write in s_writes.Values) write(platform);
        }
        finally
        {
            AppDomain.CurrentDomain.SetData(LockSlot, null);
        }
        Assert.Equal(AllWritten, ScriptView(platform));
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(99, false)]
    public void SupportedModesAndBehaviorsAreTheDefinedOnes(int value, bool supported)
    {
        var platform = PlatformTests.Connected();

        // 1 is cast to a defined member and 99 to an undefined one.
        Assert.Equal(supported, ((IPmDS1103Assignment)platform.Assignment).SupportsAssignmentMode((AssignmentMode)value));
        Assert.Equal(supported, ((IPmDS1103GeneralSettings)platform.GeneralSettings).SupportsStartOnlineCalibrationBehavior((OnlineCalibrationBehavior)value));
        // The same check runs through the second interface that the general settings implement.
        Assert.Equal(supported, ((IPmStartOnlineCalibrationBehaviorSettings)platform.GeneralSettings).SupportsStartOnlineCalibrationBehavior((OnlineCalibrationBehavior)value));
    }

    [Theory]
    [InlineData("0x2A0")]
    [InlineData("2a0")]
    public void GridPortAddressIsHexBothWays(string text)
    {
        DS1103Assignment grid = PlatformTests.Connected().Assignment;
        // "2a0" has no prefix and is lowercase, but it must parse as hex 0x2A0 (672) just like
        // "0x2A0".
        grid.PortAddressInternal = text;

        Assert.Equal(0x2A0, ((IPmDS1103Assignment)grid).PortAddress);
        // Reading back gives the prefixed uppercase form, whichever form was written.
        Assert.Equal("0x2A0", grid.PortAddressInternal);
    }
}
