// Stand-in for the board's driver: the device object and its connection state.
using System.Collections.Generic;

namespace DEVICELib
{
    /// <summary>
    /// The values that the board reports, by name, filled by whoever builds the board.
    /// </summary>
    public class Device
    {
        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();
    }
}

namespace torneTec.Common.InterfaceDefinitions.DeviceInterfacesEnums
{
    public enum ConnectionState { Connected, DisConnected }
}
