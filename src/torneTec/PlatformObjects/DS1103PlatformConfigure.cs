using System;

using torneTec.PlatformObjects.Common.Resources;
using torneTec.PlatformManagement.Foundation;
using torneTec.PlatformObjects.PlatformManager;
using PlatformDevice = DEVICELib.Device;
using torneTec.PlatformManagement.Automation;

using torneTec.Visualization; //HelpIDAttribute
using torneTec.Visualization.PropertyGrid; //SortOrderAttribute

namespace torneTec.PlatformObjects
{
    /// <summary>
    /// This class defines all visible properties of the platform object
    /// in one place and forwards them to the platform.
    /// </summary>
    public class DS1103PlatformConfigure
    {
        #region create and initialize

        /// <summary>
        /// create and initialize 
        /// </summary>
        /// <param name="platform"></param>
        public DS1103PlatformConfigure(DS1103Platform platform)
        {
            // Every property below reads through this platform. A null platform makes each getter
            // throw.
            this.platform = platform;
        }

        #endregion

        #region property

        /// <summary>
        /// Assignment defined values for the device.
        /// </summary>
        [LocalizableCategory("IDS_CATEGORY_ASSIGNMENT", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase", 20000)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_ASSIGNMENT", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        [HelpID(50397189)]
        [LocalizableDescription("IDS_DESCRIPTION_ASSIGNMENT", "torneTec.PlatformObjects.RDV.Resources.RDVResources", "torneTec.PlatformBase")]
        public IPmDS1103Assignment Assignment
        {
            // Returns the platform's object as is, so the grid can show and edit it through the
            // interface.
            get { return this.platform.Assignment; }
        }

        /// <summary>
        /// Gets general settings for the device.
        /// </summary>
        [LocalizableCategoryAttribute("IDS_CATEGORY_GENERAL_SETTINGS", "torneTec.PlatformObjects.Common.Resources.CommonResources", "torneTec.PlatformBase", -10000)]
        public IPmDS1103GeneralSettings GeneralSettings
        {
            // Category sort value -10000 puts general settings ahead of the common category
            // (99000).
            get { return this.platform.GeneralSettings; }
        }

        /// <summary>
        /// Returns the UniqueName property of this platform.
        /// </summary>
        [LocalizableCategory("IDS_CATEGORY_COMMON", "torneTec.PlatformObjects.Common.Resources.CommonResources", "torneTec.PlatformBase", 99000)]
        [SortOrder(99900)]
        [HelpID(50344027)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_DISPLAY_NAME", "torneTec.PlatformObjects.Common.Resources.CommonResources", "torneTec.PlatformBase")]
        [LocalizableDescription("IDS_DESCRIPTION_DISPLAY_NAME", "torneTec.PlatformObjects.Common.Resources.CommonResources", "torneTec.PlatformBase")]
        public virtual string UniqueName
        {
            // Only a getter, so the grid shows the value read-only.
            get
            {
                return this.platform.UniqueName;
            }
        }

        /// <summary>
        /// Gets/Returns the platform type of this platform.
        /// </summary>
        [LocalizableCategory("IDS_CATEGORY_COMMON", "torneTec.PlatformObjects.Common.Resources.CommonResources", "torneTec.PlatformBase", 99000)]
        [SortOrder(99800)]
        [HelpID(50344028)]
        [LocalizableDisplayName("IDS_DISPLAY_NAME_PLATFORM_TYPE", "torneTec.PlatformObjects.Common.Resources.CommonResources", "torneTec.PlatformBase")]
        [LocalizableDescription("IDS_DESCRIPTION_PLATFORM_TYPE", "torneTec.PlatformObjects.Common.Resources.CommonResources", "torneTec.PlatformBase")]
        public virtual string TypeInternal
        {
            // Shares sort order 99800 with ExperimentName, so the order between these two is not
            // fixed by this attribute.
            get
            {
                return this.platform.TypeInternal;
            }
        }

        /// <summary>
        /// Gets/Returns the ExperimentName property of this platform.
        /// </summary>
        [LocalizableCategory("IDS_CATEGORY_COMMON", "torneTec.PlatformObjects.Common.Resources.CommonResources", "torneTec.PlatformBase", 99000)]
        [SortOrder(99800)]
        [HelpID(50344059)]
        [LocalizableDescription("IDS_DESCRIPTION_EXPERIMENT_NAME", "torneTec.PlatformObjects.Common.Resources.CommonResources", "torneTec.PlatformBase")]
        [LocalizableDisplayName("IDS_EXPERIMENT_PLATFORM_DISPLAYNAME", "torneTec.PlatformObjects.Common.Resources.CommonResources", "torneTec.PlatformBase")]
        public virtual string ExperimentName
        {
            get
            {
                return this.platform.ExperimentName;
            }
        }

        /// <summary>
        /// Gets the active variable description property of the platform.
        /// </summary>
        [LocalizableDisplayName("IDS_DISPLAY_NAME_ACTIVE_VARIABLE_DESCRIPTION", "torneTec.PlatformObjects.Common.Resources.CommonResources", "torneTec.PlatformBase")]
        [SortOrder(99700)]
        [LocalizableDescription("IDS_DESCRIPTION_ACTIVE_VARIABLE_DESCRIPTION", "torneTec.PlatformObjects.Common.Resources.CommonResources", "torneTec.PlatformBase")]
        [HelpID(50344029)]
        [LocalizableCategory("IDS_CATEGORY_COMMON", "torneTec.PlatformObjects.Common.Resources.CommonResources", "torneTec.PlatformBase", 99000)]
        public string ActiveVariableDescriptionInternal
        {
            get
            {
                return this.platform.ActiveVariableDescriptionInternal;
            }
        }

        #endregion

        #region others

        /// <summary>
        /// Returns "All Properties".
        /// </summary>
        /// <returns>A String.</returns>
        public override string ToString()
        {
            // Fixed text shown in the grid for the object as a whole, in place of the type name.
            return "All Properties";
        }
        #endregion
        #region helper
        //a DS1103Platform platform used as the internal value of this class, initialized under the create constructor.
        private DS1103Platform platform = null;
        #endregion
    }
}
