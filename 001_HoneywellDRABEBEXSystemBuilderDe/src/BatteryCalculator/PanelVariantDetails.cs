using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    /// <summary>
    /// PanelVariantDetails class.
    /// </summary>
    public class PanelVariantDetails
    {
        /// <summary>
        /// Gets or sets the device id.
        /// </summary>
        /// <value>
        /// The device id.
        /// </value>
        [JsonProperty("Id")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the hardware type.
        /// </summary>
        /// <value>
        /// The hardware type.
        /// </value>
        [DisplayName("Hardware Type")]
        [JsonProperty("Hardware Type"), Required(ErrorMessage = "Hardware Type required.")]
        public string HardwareType { get; set; }

        /// <summary>
        /// Gets or sets the type of the device.
        /// </summary>
        /// <value>
        /// The type of the device.
        /// </value>
        [DisplayName("Device Type")]
        [JsonProperty("Device Type"), Required(ErrorMessage = "Device Type required.")]
        public string DeviceType { get; set; }

        /// <summary>
        /// Gets or sets the name of the display.
        /// </summary>
        /// <value>
        /// The name of the display.
        /// </value>
        [DisplayName("Display Name")]
        [JsonProperty("Display Name"), Required(ErrorMessage = "Display Name required.")]
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the normal current.
        /// </summary>
        /// <value>
        /// The normal current.
        /// </value>
        [DisplayName("Normal Current (mA)")]
        [JsonProperty("Normal Current (mA)"), Required(ErrorMessage = "Normal Current (mA) required.")]
        public string NormalCurrent { get; set; }

        /// <summary>
        /// Gets or sets the alarm current.
        /// </summary>
        /// <value>
        /// The alarm current.
        /// </value>
        [DisplayName("Alarm Current (mA)")]
        [JsonProperty("Alarm Current (mA)"), Required(ErrorMessage = "Alarm Current (mA) required.")]
        public string AlarmCurrent { get; set; }

        /// <summary>
        /// Numeric and flag fields here are strings, so callers must parse them and handle empty or
        /// malformed text.
        /// </summary>
        [DisplayName("DBLoss Data Sharing")]
        [JsonProperty("DBLoss Data Sharing")]
        public string EnableDataSharing { get; set; }

        [DisplayName("DefaultQuantity")]
        [JsonProperty("DefaultQuantity")]
        public string Quantity { get; set; }

        [DisplayName("Panel Type")]
        [JsonProperty("Panel Type")]
        public string PanelType { get; set; }

        [DisplayName("Max Loop Support")]
        [JsonProperty("Max Loop Support")]
        public string MaxLoopSupport { get; set; }

        /// <summary>
        /// The JSON name ends in "g" unlike the display name, and incoming data must use that
        /// spelling exactly.
        /// </summary>
        [DisplayName("AlarmCurrentLimit")]
        [JsonProperty("AlarmCurrentLimitg")]
        public string EnableAlarmLoadLimit { get; set; }

        [DisplayName("Protocol")]
        [JsonProperty("Protocol")]
        public string Protocol { get; set; }

        [DisplayName("DeviceFamily")]
        [JsonProperty("DeviceFamily")]
        public string DeviceFamily { get; set; }

        [DisplayName("TypeCode")]
        [JsonProperty("TypeCode")]
        public string TypeCode { get; set; }

        /// <summary>
        /// Kept as a string, so the range against MaxQuantity is not enforced here.
        /// </summary>
        [DisplayName("MinQuantity")]
        [JsonProperty("MinQuantity")]
        public string MinQuantity { get; set; }

        [DisplayName("MaxQuantity")]
        [JsonProperty("MaxQuantity")]
        public string MaxQuantity { get; set; }

        [DisplayName("IsAVDevice")]
        [JsonProperty("IsAVDevice")]
        public string IsAVDevice { get; set; }

        /// <summary>
        /// The internal setter stops code outside this assembly from assigning it, while
        /// Newtonsoft.Json can still set it from JSON.
        /// </summary>
        [DisplayName("LoopResistance")]
        [JsonProperty("LoopResistance")]
        public int LoopResistance { get; internal set; }

    }
}
