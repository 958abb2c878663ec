using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    /// <summary>
    /// Per-loop input and result: cable, protocol and devices go in, and current usage, percentages
    /// and worst-case limits come back.
    /// </summary>
    [Serializable]
    public class LoopCalculatorViewModel
    {
        /// <summary>
        ///  Panel Brand Id portfolio name of battery calucalation output to display
        /// </summary>
        public int BrandId { get; set; }

        /// <summary>
        /// Panel Variant of  selected panel
        /// </summary>
        public int PanelVariantId { get; set; }

        /// <summary>
        /// Panel Variant Name of the selected Panel
        /// </summary>
        public string PanelVariant { get; set; }

        /// <summary>
        /// Default Battery Size of the selected panel
        /// </summary>
        public float DefaultBatterySize { get; set; }

        /// <summary>
        /// Validation Status of the loops whether exceeded or not
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public CalculatorValidationStatus ValidationStatus { get; set; }

        /// <summary>
        /// Display label; LoopNumber identifies the loop.
        /// </summary>
        public string LoopLabel { get; set; }

        /// <summary>
        /// Number of the Loops Connected to the panel
        /// </summary>
        public int LoopNumber { get; set; }

        /// <summary>
        /// ModuelId of Loop attached
        /// </summary>
        public Guid  ModuleId { get; set; }


        /// <summary>
        /// Loop Protocol of the selected panel
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public LoopProtocolForCalculator Protocol { get; set; }

        /// <summary>
        /// Type of the cable used in the loop
        /// </summary>
        public string CableType { get; set; }

        /// <summary>
        /// Specific Resistance of the cable type used in the loop
        /// </summary>
        public float SpecificCableResistance { get; set; }

        /// <summary>
        /// Cable length used in the loop
        /// </summary>
        public float  CableLength{ get; set; }

        /// <summary>
        /// Device Count of the devices connected based on device type.
        /// </summary>
        [XmlIgnore]
        public Dictionary<int,int> DeviceTypesAndCounts { get; set; }


        /// <summary>
        /// Calculation Parameters..
        /// </summary>
        public List<CalculationParamter> CalculationParamters { get; set; }

        #region LoopValidationResults
        /// <summary>
        /// Total Current Consumption in Alarm mode for selected loop
        /// </summary>
        public float TotalCurrentInAlarmMode { get; set; }

        /// <summary>
        /// Total Current Consumption in Normal Operation mode for selected loop
        /// </summary>
        public float TotalCurrentInNormalOperation { get; set; }

        /// <summary>
        /// Percentage Current Power Usage in Normal Operation mode for selected loop
        /// </summary>
        public float CurrentPowerUsagePercentage { get; set; }

        /// <summary>
        /// Percentage Current Power Usage in Alarm Operation mode for selected loop
        /// </summary>
        public float AlarmCurrentUsagePercentage { get; set; }

        /// <summary>
        /// Percentage Current Power Usage in StandBy Operation mode for selected loop
        /// </summary>
        public float StandByCurrentUsagePercentage { get; set; }

        /// <summary>
        /// Percentage of total loop parameter used for selected loop
        /// </summary>
        public float LoopParameterUsagePercentage { get; set; }

        /// <summary>
        /// Total Quantity Of LedIsolators
        /// </summary>
        public int QuantityOfIsolators { get; set; }

        /// <summary>
        /// Total Quantity Of RemoteLEDs
        /// </summary>
        public int QuantityOfRemoteLEDs { get; set; }

        /// <summary>
        ///  Percentage Detector Current Power Usage in Alarm Operation mode for selected loop
        /// </summary>
        public float DetectorCurrentPowerUsagePercentage { get; set; }

        /// <summary>
        ///  Percentage Module Current Power Usage in Alarm Operation mode for selected loop
        /// </summary>
        public float ModuleCurrentPowerUsagePercentage { get; set; }

        /// <summary>
        ///  Percentage Intelligent Base Current Power Usage in Alarm Operation mode for selected loop
        /// </summary>
        public float IntelligentBaseCurrentUsagePercentage {  get; set; }

        /// <summary>
        /// Loop Usage Percentage of the system
        /// </summary>
        public float LoopToSystemLoadPercentage { get; set; }
        #endregion

        #region WorstCaseScenario
        /// <summary>
        /// Worst case senarion Check
        /// </summary>
        public bool IsWorstCaseScenario { get; set; }
        /// <summary>
        /// Max Additional Loop Resistance
        /// </summary>
        public float MaxAdditionalLoopResistance { get; set; }
        /// <summary>
        /// Max Cable length of the loop (no faults)
        /// </summary>
        public float MaxCableLengthForGivenLoopNoFaults { get; set; }

        #endregion


        /// <summary>
        /// Device Family of attached module type
        /// </summary>
        public DeviceFamily DeviceFamily { get; set; }

        /// <summary>
        /// Max Current Limit of Loop
        /// </summary>
        public float MaxCurrentLimit { get; set; }

        /// <summary>
        /// Max Length limit of Cable type
        /// </summary>
        public bool LimitToVDS2540 { get; set; }

        /// <summary>
        /// MaxCommsDistanceToLoadForSpurWire of Cable type
        /// </summary>
        public float MaxCommsDistanceToLoadForSpurWire { get; set; }

        /// <summary>
        /// Held separately from QuantityOfIsolators.
        /// </summary>
        public int NoOfIsolators { get; set; }
    }
}
