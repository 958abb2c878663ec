using Newtonsoft.Json;
using System;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    /// <summary>
    /// Brand data sheet metadata kept in cloud storage, using camelCase JSON keys.
    /// </summary>
    public class CloudBrandInfo
    {
        /// <summary>
        /// Gets or sets the brand identifier.
        /// </summary>
        [JsonProperty("brandId")]
        public int BrandId { get; set; }

        /// <summary>
        /// Gets or sets the name of the brand.
        /// </summary>
        [JsonProperty("brandName")]
        public string BrandName { get; set; }

        /// <summary>
        /// Gets or sets the name of the database type.
        /// </summary>
        [JsonProperty("dbTypeName")]
        public string DbTypeName { get; set; }

        /// <summary>
        /// Gets or sets the tool database type identifier.
        /// </summary>
        [JsonProperty("toolDbTypeId")]
        public int ToolDbTypeId { get; set; }

        /// <summary>
        /// Gets or sets the date updated.
        /// </summary>
        [JsonProperty("dateUpdated")]
        public DateTime DateUpdated { get; set; }

        /// <summary>
        /// Gets or sets the name of the updated by user.
        /// </summary>
        [JsonProperty("updatedByUser")]
        public string UpdatedByUser { get; set; }

        /// <summary>
        /// Gets or sets the name of the BLOB file.
        /// </summary>
        [JsonProperty("blobFileName")]
        public string BlobFileName { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        [JsonProperty("dataSheetVersion")]
        public string DataSheetVersion { get; set; }
    }
}
