/*
 * Describes one hardware entry for JSON exchange and display. JsonProperty names fix the JSON
 * keys, some with spaces ("Address Points", "Max Loop Support") or differing from the property
 * (NormalCurrent as "Quiescent", AlarmCurrent as "Alarms"), while DisplayName attributes give
 * human-readable labels. Currents, quantity and IsAVDevice are strings, not numbers or booleans.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator
{
    public class PanelDetails
    {
        [JsonProperty(PropertyName = "Id")]
        public int Id { get; set; }

        [DisplayName("Hardware Type")]
        public string HardwareType { get; set; }

        [DisplayName("Device Type")]
        public string DeviceType { get; set; }

        [DisplayName("Display Name")]
        public string DisplayName { get; set; }

        /// <summary>
        /// The label gives mA as the unit of this text value.
        /// </summary>
        [DisplayName("Normal Current (mA)")]
        [JsonProperty(PropertyName = "Quiescent")]
        public string NormalCurrent { get; set; }

        [DisplayName("Alarm Current (mA)")]
        [JsonProperty(PropertyName = "Alarms")]
        public string AlarmCurrent { get; set; }

        [DisplayName("Address Points")]
        [JsonProperty(PropertyName = "Address Points")]
        public int AddressPoints { get; set; }

        public bool IsDataSharingEnabled { get; set; }

        /// <summary>
        /// Quantity is read and written under the key DefaultQuantity.
        /// </summary>
        [DisplayName("DefaultQuantity")]
        [JsonProperty(PropertyName = "DefaultQuantity")]
        public string Quantity { get; set; }

        [DisplayName("Panel Type")]
        [JsonProperty(PropertyName = "Panel Type")]
        public string PanelType { get; set; }

        [DisplayName("Max Loop Support")]
        [JsonProperty(PropertyName = "Max Loop Support")]
        public string MaxLoopSupport { get; set; }

        [DisplayName("IsAVDevice")]
        [JsonProperty(PropertyName = "IsAVDevice")]
        public string IsAVDevice { get; set; }

        /// <summary>
        /// Internal setter, like DeviceFamily below: code outside this assembly can only read it.
        /// </summary>
        [DisplayName("LoopResistance")]
        [JsonProperty(PropertyName = "LoopResistance")]
        public int LoopResistance { get; internal set; }

        public bool EnableAlarmLoadLimit { get; set; }

        [DisplayName("Protocol")]
        [JsonProperty(PropertyName = "Protocol")]
        public string Protocol { get; set; }

        [DisplayName("DeviceFamily")]
        [JsonProperty(PropertyName = "DeviceFamily")]
        public string DeviceFamily { get; internal set; }
    }
}
