/*
 * Carries the full input of a battery calculation as a settable property bag on top of the shared
 * CalculationConfig base. Panel-level electrical settings and backup times sit next to arrays of
 * per-loop, NAC, battery-sharing and custom-device configs, so one object describes a panel
 * together with what is attached to it. No logic runs here, and the collection and array
 * properties stay null until a caller assigns them.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator
{
    public class BatteryCalculationConfig: CalculationConfig
    {
        public String PanelVariant { get; set; }
        public int BrandId { get; set; }
        public int PanelVariantId { get; set; }
        public float SingleLedCurrent { get; set; }
        public int NumberOfConcurrentLeds { get; set; }
        public float LoopDutyFactor { get; set; }
        public float AdditionalAlarmLoadPeakCurrent { get; set; }
        public float DeviceMinVoltage { get; set; }
        public float MaxCurrentAvailable { get; set; }
        public int BackupTimeNormalOperation { get; set; }
        public int BackupTimeAlarmOperation { get; set; }
        public float DeratingFactor { get; set; } 
        public float SpareCapacity { get; set; } 
        public float DefaultBatterySize { get; set; }
        /// <summary>
        /// Keys and counts are plain integers with no range check here; the dictionary itself keeps
        /// each key only once.
        /// </summary>
        public Dictionary<int, int> PanelModulesAndCounts { get; set; }
        public CustomDeviceCalculationConfig ModuleParameters { get; set; }
        public LoopCalculationConfig[] ConfigOfLoopsAttached { get; set; }
        public NACCalculationConfig[] NACCircuitAttached { get; set; }
        /// <summary>
        /// Each list entry is an array, so auxiliary circuits come in groups; the list and any of
        /// its arrays may be null or empty.
        /// </summary>
        public List<AuxiliaryCircuit[]> AuxCircuitsAttached { get; set; }
        public AuxCircuitDetails AuxCircuitDetails { get; set; }
        public BatterySharingCalculationConfig[] BatterySharingAttached { get; set; }
        public CustomDeviceCalculationConfig[] CustomDeviceAttached { get; set; }
        public PanelElectricalBasics PanelElectricalBasics { get; set; }
        public bool IsSounderCircuit { get; set; }
        public float MaxSlcAlarmCapacity { get; set; }
        public float MaxSlcStandByCapacity { get; set; }
        public int TotalSlots { get; set; }
        public int AvailableSlots { get; set; }
        public int MaxCurrentLoadCapacity { get; set; }
        public bool LimitToVDS2540 { get; set; }
    }
}
