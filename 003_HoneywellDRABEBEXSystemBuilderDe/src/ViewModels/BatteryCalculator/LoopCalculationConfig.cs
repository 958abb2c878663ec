/*
 * Input for calculating one loop: panel identity, LED and duty-factor load settings, wiring and
 * fault resistances, cable length and type, the loop protocol, counted device types, isolators and
 * remote LEDs, and limits for alarm load, device counts and loop current. Many panel-level fields
 * repeat those in BatteryCalculationConfig, so a loop config carries its panel settings with it.
 * It holds no logic, and any collection may be null.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator
{
    public class LoopCalculationConfig
    {
        public int BrandId { get; set; }
        public int PanelVariantId { get; set; }
        public String PanelVariant { get; set; }
        public float SingleLedCurrent { get; set; }
        public int NumberOfConcurrentLeds { get; set; }
        public float LoopDutyFactor { get; set; }
        public float AdditionalAlarmLoadPeakCurrent { get; set; }
        public float DeviceMinVoltage { get; set; }
        public float KnownWiringResistance { get; set; }
        public float KnownSeriesFaultResistance { get; set; }
        public float MaxCurrentAvailable { get; set; }
        public Guid LoopModuleId { get; set; }
        public int LoopNumber { get; set; }
        public String LoopLabel { get; set; }
        public float ConfiguredLoopLength { get; set; }
        public CableType CableType { get; set; }
        public float SpecificCableResistance { get; set; }
        /// <summary>
        /// Serialized as the enum member name rather than its number, and reading accepts the name.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public LoopProtocolForCalculator LoopProtocol { get; set; }
        public Dictionary<int, int> DeviceTypesAndCounts { get; set; }
        public List<ValidationDetails> ListOfValidationDetails { get; set; }
        public bool IsWorstCaseScenario { get; set; }
        public int QuantityOfIsolators { get; set; }
        public int QuantityOfRemoteLEDs { get; set; }
        public float IsolatorCurrent { get; set; }
        /// <summary>
        /// Internal setter: outside this assembly the value is only readable.
        /// </summary>
        public float IsolatorResistance { get; internal set; }
        public float DefaultBatterysize { get; set; }
        public List<PanelDetails> LoopDeviceConfig { get; set; }
        public PanelElectricalBasics PanelBasics { get; set; }
        public float MaxSlcAlarmCapacity { get; set; }
        public float MaxSlcStandByCapacity { get; set; }
        public int AlarmLoadLimit { get; set; }
        public PanelDetails SimpleCalculationData { get; set; }
        public int MaxDetectorsCount { get; set; }
        public int MaxModulesCount { get; set; }
        public float MaxLoopCurrent { get; set; }
        public bool LimitToVDS2540 { get; set; }
        /// <summary>
        /// Sits beside QuantityOfIsolators above; the two are separate properties and nothing here
        /// ties them together.
        /// </summary>
        public int NoOfIsolators { get; set; } 
    }
}
