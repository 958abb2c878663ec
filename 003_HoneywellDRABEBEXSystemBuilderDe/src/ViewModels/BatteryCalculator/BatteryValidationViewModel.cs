/*
 * Reports the battery side of a calculation: the capacity and charger count needed, a status
 * written as its enum name, a message, a suggested battery and box, the selected size, and the
 * figures behind the total. It carries many of the same figures as PanelCalculationResult under
 * matching names, such as standby and alarm capacity, backup times, derating, spare capacity and
 * total load. Nothing here computes or checks them.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator
{
    public class BatteryValidationViewModel
    {
        public float RequiredCapacity { get; set; }

        public int RequiredNumberOfChargers { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public CalculatorValidationStatus ValidationStatus { get; set; }

        public String ValidationMessage { get; set; }

        public String SuggestedBatteryName { get; set; }

        public float SuggestedBatteryCapacity { get; set; }
        
        public float SelectedBatterySize { get; set; }

        public float StandByLoadCurrentInAh { get; set; }

        public float AlarmLoadCurrentInAh { get; set; }

        public int	BackupTimeNormalOperationInHours { get; set; }

        /// <summary>
        /// Alarm backup time appears both as fractional hours here and as whole minutes below;
        /// nothing in this class keeps the two in step.
        /// </summary>
        public float BackupTimeAlarmOperationInHours { get; set; }

        public int  BackupTimeAlarmOperationInMins { get; set; }

        public float BatteryCapacityRequiredInStandBy { get; set; }
        
        public float BatteryCapacityRequiredInAlarm { get; set; }

        public float BatteryCapacityRequiredForLoops { get; set; }

        public float BatteryPercentageForModules { get; set; }

        public float BatteryPercentageForLoops { get; set; }
        public float BatteryCapacityRequiredForModules { get; set; }

        public float TotalCurrentLoad { get; set; }

        public float DeratingFactor { get; set; }
        public float SpareCapacity { get; set; }

        public string SuggestedBatteryBox { get; set; }
    }
}
