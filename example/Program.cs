// The host's part, and no more: registers a DS1103 platform as a script would, creates it, connects a board
// that reports the values given as KEY=VALUE arguments, and prints the property pages and a script's reads.
using System;
using System.ComponentModel;
using System.Reflection;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects;

var board = new DEVICELib.Device();
foreach (string argument in args)
{
    int split = argument.IndexOf('=');
    if (split < 0)
    {
        Console.Error.WriteLine("usage: dotnet run --project example -- KEY=VALUE ... (a value the board reports under KEY)");
        return 1;
    }
    board.Properties[argument.Substring(0, split)] = argument.Substring(split + 1);
}

IPmDS1103RegisterInfo registerInfo = new DS1103RegisterInfo();
registerInfo.PortAddress = 0x300;
registerInfo.ConnectionType = InterfaceConnectionType.InterfaceConnectionType_Bus;

var platform = new DS1103Platform("DS1103", (DS1103RegisterInfo)registerInfo);
platform.ExperimentName = "Experiment1";
platform.ActiveVariableDescriptionInternal = "controller.sdf";

Console.WriteLine("=== Disconnected ===");
PrintPages();

platform.Device = board;
Console.WriteLine("=== Connected ===");
platform.MemoryInfo.PropertyChanged += (sender, e) => Console.WriteLine("re-read: " + e.PropertyName);
platform.MemoryInfo.UpdateGUI();
PrintPages();

Console.WriteLine("=== Script reads ===");
PrintScriptReads(typeof(IPmDS1103BoardDetails), platform.BoardDetails);
PrintScriptReads(typeof(IPmDS1103MemoryInfo), platform.MemoryInfo);
return 0;

void PrintPages()
{
    PrintPage("Configure", platform.Configure, "  ");
    PrintPage("BoardDetails", platform.BoardDetails, "  ");
    PrintPage(((DisplayNameAttribute)TypeDescriptor.GetAttributes(platform.MemoryInfo)[typeof(DisplayNameAttribute)]).DisplayName, platform.MemoryInfo, "  ");
}

// Category, display name and value of each property the grid shows, expanding expandable values.
void PrintPage(string title, object page, string indent)
{
    Console.WriteLine(indent.Substring(2) + "[" + title + "]");
    foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(page, new Attribute[] { BrowsableAttribute.Yes }))
    {
        object value = property.GetValue(page);
        Console.WriteLine(indent + property.Category + " | " + property.DisplayName + " | " + value);
        if (value != null && TypeDescriptor.GetConverter(value).GetPropertiesSupported())
        {
            PrintPage(property.DisplayName, value, indent + "  ");
        }
    }
}

// Each value of the interface as a script reads it, or the error message that comes back.
void PrintScriptReads(Type automationInterface, object target)
{
    foreach (PropertyInfo property in automationInterface.GetProperties())
    {
        string text;
        try
        {
            text = Convert.ToString(property.GetValue(target));
        }
        catch (TargetInvocationException e)
        {
            text = "error: " + e.InnerException.Message;
        }
        Console.WriteLine("  " + automationInterface.Name + "." + property.Name + " = " + text);
    }
}
