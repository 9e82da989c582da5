using torneTec.PlatformObjects.PlatformManager;
using torneTec.PlatformObjects.RDV;

namespace torneTec.PlatformObjects
{
    /// <summary>
    /// The platform object for one registered DS1103 board. The host creates it from a DS1103RegisterInfo;
    /// it creates its parts once and hands them on.
    /// </summary>
    public class DS1103Platform : PlatformBase
    {
        #region create and initialize

        /// <summary>
        /// create and initialize
        /// </summary>
        /// <param name="uniqueName">The platform's unique name.</param>
        /// <param name="registerInfo">The register information the platform was registered with.</param>
        public DS1103Platform(string uniqueName, DS1103RegisterInfo registerInfo)
            : base(uniqueName, registerInfo)
        {
            this.assignment = new DS1103Assignment(new AssignmentControllerBase(this));
            this.generalSettings = new DS1103GeneralSettings(this);
            this.boardDetails = new DS1103BoardDetails(this);
            this.memoryInfo = new DS1103MemoryInfo(this);
            this.configure = new DS1103PlatformConfigure(this);
        }

        #endregion

        #region property

        /// <summary>
        /// Gets the assignment of the board.
        /// </summary>
        public DS1103Assignment Assignment
        {
            get { return this.assignment; }
        }

        /// <summary>
        /// Gets the general settings of the board.
        /// </summary>
        public DS1103GeneralSettings GeneralSettings
        {
            get { return this.generalSettings; }
        }

        /// <summary>
        /// Gets the details that the board reports.
        /// </summary>
        public DS1103BoardDetails BoardDetails
        {
            get { return this.boardDetails; }
        }

        /// <summary>
        /// Gets the memory information of the board.
        /// </summary>
        public DS1103MemoryInfo MemoryInfo
        {
            get { return this.memoryInfo; }
        }

        /// <summary>
        /// Gets the object that the property grid shows for this platform.
        /// </summary>
        public DS1103PlatformConfigure Configure
        {
            get { return this.configure; }
        }

        #endregion

        #region helper
        private DS1103Assignment assignment = null;
        private DS1103GeneralSettings generalSettings = null;
        private DS1103BoardDetails boardDetails = null;
        private DS1103MemoryInfo memoryInfo = null;
        private DS1103PlatformConfigure configure = null;
        #endregion
    }
}
