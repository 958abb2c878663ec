using Newtonsoft.Json;
using System.ComponentModel;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VADSelectionCalculator
{
    /// <summary>
    /// Model to hold VAD device data
    /// </summary>
    public class DeviceInfo
    {
        /// <summary>
        /// Device Id
        /// </summary>
        [JsonProperty("ID")]
        [DisplayName("ID")]
        public string Id { get; set; }

        /// <summary>
        /// Device name
        /// </summary>
        [JsonProperty("DeviceName")]
        [DisplayName("DeviceName")]
        public string DeviceName { get; set; }

        /// <summary>
        /// Device description
        /// </summary>
        [DisplayName("Description")]
        [JsonProperty("Description")]
        public string Description { get; set; }

        /// <summary>
        /// Device type
        /// </summary>
        [DisplayName("Type")]
        [JsonProperty("Type")]
        public SystemType Type { get; set; }

        /// <summary>
        /// Device Mounting type
        /// </summary>
        [DisplayName("MountingType")]
        [JsonProperty("MountingType")]
        public MountingType MountType { get; set; }

        /// <summary>
        /// Device flash color
        /// </summary>
        [DisplayName("FlashColor")]
        [JsonProperty("FlashColor")]
        public FlashColor FlashColor { get; set; }

        /// <summary>
        /// Device minimum height 
        /// </summary>
        [DisplayName("MinHeight")]
        [JsonProperty("MinHeight")]
        public float MinHeight { get; set; }

        /// <summary>
        /// Device maximum height
        /// </summary>
        [DisplayName("MaxHeight")]
        [JsonProperty("MaxHeight")]
        public float MaxHeight { get; set; }

        /// <summary>
        /// Device coverage area in Square Feet 
        /// </summary>
        [DisplayName("Coverage")]
        [JsonProperty("Coverage")]
        public float Coverage { get; set; }

        /// <summary>
        /// Device overridden maximum height
        /// </summary>
        [DisplayName("OverridenMaxHeight")]
        [JsonProperty("OverridenMaxHeight")]
        public float OverridenMaxHeight { get; set; }

        /// <summary>
        /// Device data sheet url
        /// </summary>
        [DisplayName("DataSheetUrl")]
        [JsonProperty("DataSheetUrl")]
        public string DataSheetUrl { get; set; }

        /// <summary>
        /// Device install sheet url
        /// </summary>
        [DisplayName("InstallSheetUrl")]
        [JsonProperty("InstallSheetUrl")]
        public string InstallSheetUrl { get; set; }

        /// <summary>
        /// Device light coverage info url 
        /// </summary>
        [DisplayName("LightCoverageDetails")]
        [JsonProperty("LightCoverageDetails")]
        public string LightCoverageDetails { get; set; }

        /// <summary>
        /// Device image url 
        /// </summary>
        [DisplayName("ImageUrl")]
        [JsonProperty("ImageUrl")]
        public string ImageUrl { get; set; }

        /// <summary>
        /// Device flag to enable or desable the device alerts 
        /// </summary>
        [DisplayName("EnableAlert")]
        [JsonProperty("EnableAlert")]
        public bool EnableAlert { get; set; }

        /// <summary>
        /// Device Stock Keeping Unit Info
        /// </summary>
        [DisplayName("SKU")]
        [JsonProperty("SKU")]
        public string SKU { get; set; }
    }
}
