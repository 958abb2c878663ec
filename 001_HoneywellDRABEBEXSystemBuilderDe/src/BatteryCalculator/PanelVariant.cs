/*
 * Holds one panel variant's limits and battery-calculation defaults, read from JSON by
 * Newtonsoft.Json through the JsonProperty names, several of which contain spaces. Required comes
 * from DataAnnotations, so it only takes effect when a DataAnnotations validator checks the
 * object.
 */
using System.ComponentModel.DataAnnotations;

using Newtonsoft.Json;

using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    public class PanelVariant
    {
        /// <summary>
        /// The JSON key contains spaces, so changing this JsonProperty string stops existing data
        /// from binding to the property.
        /// </summary>
        [JsonProperty("Panel Variant Name"), Required]
        public string PanelVariantName { get; set; }

        /// <summary>
        /// PanelId has no Required, so an absent key leaves it at the int default of 0.
        /// </summary>
        [JsonProperty("Panel Id")]
        public int PanelId { get; set; }

        [JsonProperty("MaxLoopsCount"), Required]
        public int MaxLoopsCount { get; set; }

        [JsonProperty("MaxSlotsCount"), Required]
        public int MaxSlotsCount { get; set; }

        [JsonProperty("MaxModuleCount"), Required]
        public int MaxModuleCount { get; set; }

        [JsonProperty("MaxDetectorCount"), Required]
        public int MaxDetectorCount { get; set; }

        [JsonProperty("Derating Factor"), Required]
        public float DeratingFactor { get; set; }

        [JsonProperty("Spare Capacity"), Required]
        public float SpareCapacity { get; set; }

        [JsonProperty("Default Battery Size"), Required]
        public float DefaultBatterySize { get; set; }

        [JsonProperty("NAC Circuit"), Required]
        public int NACCircuit { get; set; }

        /// <summary>
        /// The JSON key "BatterySharing" binds to a property with a different name.
        /// </summary>
        [JsonProperty("BatterySharing"), Required]
        public int DefaultBatterySharing { get; set; }
        
        [JsonProperty("DataSharingBattery"), Required]
        public bool DataSharingBattery { get; set; }

        /// <summary>
        /// The property is typed BatteryModules, not the PanelVariantDetails class.
        /// </summary>
        [JsonProperty("Panel Variant Details")]
        public BatteryModules PanelVariantDetails { get; set; }

        [JsonProperty("SounderCircuit")]
        public bool IsSounderCircuit { get; set; }

        /// <summary>
        /// The key "DefaultAlarmCurrent" binds to DefaultAlarmValue.
        /// </summary>
        [JsonProperty("DefaultAlarmCurrent")]
        public double DefaultAlarmValue { get; set; }

        [JsonProperty("MaxSlcAlarmCapacity")]
        public double MaxSlcAlarmCapacity { get; set; }

        [JsonProperty("MaxSlcStandByCapacity")]
        public double MaxSlcStandByCapacity { get; set; }

        /// <summary>
        /// AlarmLoadLimit and CurrentLoadLimit have no JsonProperty, so Newtonsoft matches them by
        /// property name.
        /// </summary>
        public int AlarmLoadLimit { get; set; }

        public int CurrentLoadLimit { get; set; }
    }
}
