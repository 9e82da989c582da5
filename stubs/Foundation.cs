// Stand-in for the host's framework: the localizable grid attributes, the grid's marker attributes and the
// common resource strings. Texts come from the plain-text resources in Resources/.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace torneTec.PlatformManagement.Foundation
{
    /// <summary>
    /// A category whose text is the key's string in that resource of the assembly loaded by that name.
    /// </summary>
    public class LocalizableCategoryAttribute : CategoryAttribute
    {
        public LocalizableCategoryAttribute(string key, string baseName, string assemblyName, int categorySortValue)
            : base(GetString(key, baseName, assemblyName)) { }

        internal static string GetString(string key, string baseName, string assemblyName)
        {
            return new ResourceManager(baseName, Assembly.Load(assemblyName)).GetString(key);
        }
    }

    public class LocalizableDisplayNameAttribute : DisplayNameAttribute
    {
        public LocalizableDisplayNameAttribute(string key, string baseName, string assemblyName)
            : base(LocalizableCategoryAttribute.GetString(key, baseName, assemblyName)) { }
    }

    public class LocalizableDescriptionAttribute : DescriptionAttribute
    {
        public LocalizableDescriptionAttribute(string key, string baseName, string assemblyName)
            : base(LocalizableCategoryAttribute.GetString(key, baseName, assemblyName)) { }
    }
}

namespace torneTec.PlatformObjects.Common.Resources
{
    public static class CommonResources
    {
        private const string BaseName = "torneTec.PlatformObjects.Common.Resources.CommonResources";

        public static string IDS_EXCEPT_PROP_NOT_READABLE_WHILE_DISCONNECTED
        {
            get { return torneTec.PlatformManagement.Foundation.LocalizableCategoryAttribute.GetString("IDS_EXCEPT_PROP_NOT_READABLE_WHILE_DISCONNECTED", BaseName, "torneTec.PlatformBase"); }
        }

        public static string IDS_EXCEPT_PROP_INVALID_INTERNAL_VALUE
        {
            get { return torneTec.PlatformManagement.Foundation.LocalizableCategoryAttribute.GetString("IDS_EXCEPT_PROP_INVALID_INTERNAL_VALUE", BaseName, "torneTec.PlatformBase"); }
        }
    }
}

namespace torneTec.Visualization
{
    public class HelpIDAttribute : Attribute
    {
        public HelpIDAttribute(int helpID) { }
    }
}

namespace torneTec.Visualization.PropertyGrid
{
    public class SortOrderAttribute : Attribute
    {
        public SortOrderAttribute(int sortOrder) { }
    }

    /// <summary>
    /// Marks an object whose enum properties the grid offers only with the values its Supports... members accept.
    /// </summary>
    public interface IRestrictEnumeration { }
}
