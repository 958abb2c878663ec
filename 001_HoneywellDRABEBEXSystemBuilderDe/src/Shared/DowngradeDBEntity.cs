using System;
using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared
{
    /// <summary>
    /// Model clas for Database downgrade check
    /// </summary>
    public class DowngradeDBEntity
    {
        /// <summary>
        ///  Brand Id
        /// </summary>
        [JsonProperty("brandId")]
        public int BrandId { get; set; }

        /// <summary>
        ///  Brand name
        /// </summary>
        [JsonProperty("brandName")]
        public string BrandName { get; set; }

        /// <summary>
        ///  DB Type name
        /// </summary>
        [JsonProperty("dbTypeName")]
        public string DbTypeName { get; set; }

        /// <summary>
        ///  Tool Db Type Id
        /// </summary>
        [JsonProperty("toolDbTypeId")]
        public int ToolDbTypeId { get; set; }

        /// <summary>
        /// Data uploaded date
        /// </summary>
        [JsonProperty("dateUpdated")]
        public DateTime DateUpdated { get; set; }

        /// <summary>
        ///  DB uploaded user details
        /// </summary>
        [JsonProperty("updatedByUser")]
        public object UpdatedByUser { get; set; }

        /// <summary>
        ///  DB blob file name
        /// </summary>
        [JsonProperty("blobFileName")]
        public string BlobFileName { get; set; }

        /// <summary>
        ///  DB version number
        /// </summary>
        [JsonProperty("dataSheetVersion")]
        public int DataSheetVersion { get; set; }

        /// <summary>
        ///  DB blob uri
        /// </summary>
        [JsonProperty("blobUri")]
        public string BlobUri { get; set; }

        /// <summary>
        ///  Tool version
        /// </summary>
        [JsonProperty("toolVersion")]
        public string ToolVersion { get; set; }

    }
}
