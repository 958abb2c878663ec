using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Shared
{
    /// <summary>
    /// Model class for downgrade input parameters
    /// </summary>
    public class DowngradeRequestEntity
    {
        /// <summary>
        /// Brand name
        /// </summary>
        [JsonProperty("brandName")]
        public string BrandName { get; set; }

        /// <summary>
        /// DB name
        /// </summary>
        [JsonProperty("dbTypeName")]
        public string DBTypeName { get; set; }

        /// <summary>
        /// Data sheet version number
        /// </summary>
        [JsonProperty("dataSheetVersion")]
        public int DataSheetVersion { get; set; }

        /// <summary>
        /// last uploaded date
        /// </summary>
        [JsonProperty("dateUpdated")]
        public string DateUpdated { get; set; }
    }
}
