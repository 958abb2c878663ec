/*
 * Lists the options for one panel variant as JSON with human-readable keys containing spaces, such
 * as "Panel Variant" and "No of Loops", so clients must use those exact strings. Loops and back
 * planes are lists of KeyValData, while the NAC and battery-sharing entries reuse the calculation
 * config types. The last four properties have no JsonProperty, so their keys follow the property
 * names.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator
{
    public class PanelOptionsViewModel
    {
        [JsonProperty(PropertyName = "Panel Variant")]
        public KeyValData PanelVariant { get; set; }

        [JsonProperty(PropertyName = "No of Loops")]
        public List<KeyValData> NoofLoops { get; set; }

        [JsonProperty(PropertyName = "No of Back Planes")]
        public List<KeyValData> NoofBackPlanes { get; set; }

        [JsonProperty(PropertyName = "No of NAC circuit")]
        public List<NACCalculationConfig> NACCircuitAttached { get; set; }

        [JsonProperty(PropertyName = "No of BatterySharing circuit")]
        public List<BatterySharingCalculationConfig> BatterySharingAttached { get; set; }

        [JsonProperty(PropertyName = "Data Sharing Battery")]
        public bool DataSharingBattery { get; set; }

        [JsonProperty(PropertyName = "Is Sounder Circuit")]
        public bool IsSounderCircuit { get; set; }

        /// <summary>
        /// The MaxSlc capacities are doubles here but floats in BatteryCalculationConfig and
        /// LoopCalculationConfig, so copying them across narrows them.
        /// </summary>
        [JsonProperty(PropertyName = "MaxSlcAlarmCapacity")]
        public double MaxSlcAlarmCapacity { get; set; }

        [JsonProperty(PropertyName = "MaxSlcStandByCapacity")]
        public double MaxSlcStandByCapacity { get; set; }

        public int AlarmLoadLimit { get; set; }
        public int CurrentLoadLimit { get; set; }
        public int BatteryLoadlimit { get; set; }
        public bool LimitToVDS2540 { get; set; }
    }
}
