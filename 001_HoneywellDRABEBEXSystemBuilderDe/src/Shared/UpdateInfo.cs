using System;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared
{
    /// <summary>
    /// Model for Updatinfo required parameters.
    /// </summary>
    public class UpdateInfo
    {
        /// <summary>
        /// Database name
        /// </summary>
        public string DbTypeName { get; set; }

        /// <summary>
        /// Uploaded date
        /// </summary>
        public DateTime DateUpdated { get; set; }

        /// <summary>
        /// File version number
        /// </summary>
        public string DataSheetVersion { get; set; }
    }
}
