/*
 * Groups panel, device and auxiliary module lists of PanelVariantDetails under spaced JSON names,
 * together with one PanelVariantDetails entry for the simple calculation.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    public class BatteryModules
    {
        [JsonProperty("Panel Modules")]
        public List<PanelVariantDetails> PanelModules { get; set; }

        [JsonProperty("Device Modules")]
        public List<PanelVariantDetails> DeviceModules { get; set; }

        [JsonProperty("AuxiliaryDevice Modules")]
        public List<PanelVariantDetails> AuxiliaryDeviceModules { get; set; }

        [JsonProperty("Simple Calculation")]
        public PanelVariantDetails SimpleCalculationData { get; set; }

        /// <summary>
        /// simpleCalculationVal has no JsonProperty, so it serializes under its own camel-case
        /// name.
        /// </summary>
        public bool simpleCalculationVal { get; set; }
    }
}
