using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    /// <summary>
    /// Describes one uploaded file, both its stored name and its original name, together with its
    /// brand, database type and validation result.
    /// </summary>
    public class CloudFileInfo
    {     
        /// <summary>
        /// Gets or sets the name of the cloud upload file.
        /// </summary>
        public string CloudUploadFileName { get; set; }
        /// <summary>
        /// Gets or sets the name of the original file.
        /// </summary>
        public string OriginalFileName { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string brandName { set; get; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string dbTypeName { set; get; }

        /// <summary>
        /// This is false until validation sets it, because a bool defaults to false.
        /// </summary>
        public bool isValidateSuccess { set; get; }
    }
}
