/*
 * Holds the helpers the other test classes share, Connected to build a platform as the host would
 * and GridNames to list what the property grid shows, and checks that a platform starts from its
 * register info and that its Configure page shows the platform's values with resource texts.
 */
using System;
using System.ComponentModel;
using System.Linq;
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
        // Without values the Device stays null, which is how callers get a disconnected platform;
        // an empty Device would count as connected, because ConnectionState only looks at null.
        if (values.Length > 0)
        {
            platform.Device = new DEVICELib.Device();
            // Values are stored as given, not turned into text, so a caller can hand the board a
            // non-string to make a read fail.
            foreach (var (name, value) in values) platform.Device.Properties[name] = value;
        }
        return platform;
    }

    /// <summary>
    /// The names of the properties that the host's grid lists, sorted.
    /// </summary>
    internal static string[] GridNames(object page)
    {
        // Properties without a Browsable attribute count as browsable, so this drops only those
        // marked [Browsable(false)]; sorting by name makes comparisons independent of declaration
        // order.
        return TypeDescriptor.GetProperties(page, new Attribute[] { BrowsableAttribute.Yes })
            .Cast<PropertyDescriptor>().Select(property => property.Name).OrderBy(name => name).ToArray();
    }

    [Fact]
    public void RegisteredPlatformStartsAtItsRegisteredValues()
    {
        // The values are set through the automation interface, as a script would set them.
        IPmDS1103RegisterInfo registerInfo = new DS1103RegisterInfo();
        registerInfo.NetClient = "rack1";
        registerInfo.PortAddress = 0x2A0;
        registerInfo.ConnectionType = InterfaceConnectionType.InterfaceConnectionType_Net;

        Assert.Equal(("rack1", 0x2A0, InterfaceConnectionType.InterfaceConnectionType_Net, PlatformType.PlatformType_DS1103),
            (registerInfo.NetClient, registerInfo.PortAddress, registerInfo.ConnectionType, registerInfo.Type));

        // The cast is needed because the constructor takes the class, not the interface.
        var platform = new DS1103Platform("Board1", (DS1103RegisterInfo)registerInfo);
        IPmDS1103Assignment assignment = platform.Assignment;

        // TypeInternal strips "PlatformType_" from PlatformType_DS1103, leaving "DS1103".
        Assert.Equal("DS1103", platform.TypeInternal);
        // The assignment copies port address, connection type and net client from the register
        // info when it is built.
        Assert.Equal((0x2A0, InterfaceConnectionType.InterfaceConnectionType_Net, "rack1"),
            (assignment.PortAddress, assignment.ConnectionType, assignment.NetClient));
    }

    [Fact]
    public void PropertyPageShowsThePlatformsValuesWithResourceTexts()
    {
        var platform = Connected();
        platform.ExperimentName = "Experiment1";
        platform.ActiveVariableDescriptionInternal = "controller.sdf";
        DS1103PlatformConfigure configure = platform.Configure;
        // Unfiltered, so every property can be looked up by name.
        PropertyDescriptorCollection page = TypeDescriptor.GetProperties(configure);

        Assert.Equal(new[] { "ActiveVariableDescriptionInternal", "Assignment", "ExperimentName", "GeneralSettings", "TypeInternal", "UniqueName" },
            GridNames(configure));
        // Same rather than Equal: the page hands out the platform's own objects, so grid edits
        // change them directly.
        Assert.Same(platform.Assignment, page["Assignment"].GetValue(configure));
        Assert.Same(platform.GeneralSettings, page["GeneralSettings"].GetValue(configure));
        // Both values have a converter that supports properties, so the grid expands them into
        // their own rows.
        Assert.True(TypeDescriptor.GetConverter(platform.Assignment).GetPropertiesSupported());
        Assert.True(TypeDescriptor.GetConverter(platform.GeneralSettings).GetPropertiesSupported());
        // Category, display name and description come from the resource texts, not the property
        // names.
        Assert.Equal(("Assignment", "Assignment", "The values that choose the board and how it is reached."),
            (page["Assignment"].Category, page["Assignment"].DisplayName, page["Assignment"].Description));
        Assert.Equal("General Settings", page["GeneralSettings"].Category);
        Assert.Equal(("Common", "Experiment", "The name of the experiment that the platform belongs to."),
            (page["ExperimentName"].Category, page["ExperimentName"].DisplayName, page["ExperimentName"].Description));
        Assert.Equal(new object[] { "DS1103", "DS1103", "Experiment1", "controller.sdf" },
            new[] { "UniqueName", "TypeInternal", "ExperimentName", "ActiveVariableDescriptionInternal" }.Select(name => page[name].GetValue(configure)));
        Assert.Equal("All Properties", configure.ToString());
    }
}
