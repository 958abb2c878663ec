/*
 * Holds the panel-wide outcome of a battery calculation (module, loop and auxiliary currents,
 * required capacities, backup times, derating and spare capacity) and grades it through IValidate.
 * Callers fill the properties first and then call SetValidationStatus, which reads the two module
 * current totals and BatterySizeSelected and writes a new ValidationDetails into ValidationStatus.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.Interfaces;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator
{
    public class PanelCalculationResult : IValidate
    {
        public int NumberOfChargersRequired { get; set; }
        public float BatteryCapacityRequired { get; set; }
        public float BatteryCapacityRequiredInStandBy { get; set; }
        public float BatteryCapacityRequiredInAlarm { get; set; }
        public float BatteryCapacityRequiredforLoops { get; set; }
        public float BatteryCapacityRequiredforModules { get; set; }
        public Dictionary<int, int> Modules { get; set; }
        public float TotalModulesCurrentInAlarmMode { get; set; }
        public float TotalModulesCurrentInNormalOperation { get; set; }
        public float TotalLoopCurrentInAlarmMode { get; set; }
        public float TotalLoopCurrentInNormalOperation { get; set; }
        public float InAlarmLoadCurrentInAh { get; set; }
        public float StandByLoadCurrentInAh { get; set; }
        public int BackupTimeNormalOperationInHours { get; set; }
        public float BackupTimeAlarmOperationInHours { get; set; }
        public int BackupTimeAlarmOperationInMins { get; set; }
        public float TotalCurrentLoad { get; set; }
        public float DeratingFactor { get; set; }
        public float SpareCapacity { get; set; }
        public float AuxAlaramCurrent { get; set; }
        public float AuxStandbyCurrent { get; set; }
        public ValidationDetails ValidationStatus { get; internal set; }
        public float BatterySizeSelected { get; set; }

        /// <summary>
        /// Takes the larger module current and compares it with BatterySizeSelected: above it
        /// fails, above 80% of it warns, otherwise passes; loop and aux totals play no part.
        /// Example: size 1000, alarm 850, normal 400 gives 850, not over 1000 but over 800, so
        /// Warn. A value of exactly 1000 also warns and exactly 800 passes, since both tests are
        /// strict. With size 0, any positive current fails.
        /// </summary>
        public void SetValidationStatus()
        {
            float maxCurrent = (TotalModulesCurrentInAlarmMode > TotalModulesCurrentInNormalOperation) ? TotalModulesCurrentInAlarmMode : TotalModulesCurrentInNormalOperation;
            // Each call replaces the previous details object; Message stays unset on Pass and
            // TimeOfValidation keeps its default.
            ValidationStatus = new ValidationDetails();

            double maxPowerThresholdMargin = BatterySizeSelected * 0.80;
            if (maxCurrent > BatterySizeSelected)
            {
                ValidationStatus.Status = CalculatorValidationStatus.Fail;
                ValidationStatus.Component = "Panel";
                ValidationStatus.Message = $"Current of {maxCurrent} mA is beyond threshold of {BatterySizeSelected} mA";
            }
            else if (maxCurrent > maxPowerThresholdMargin)
            {
                ValidationStatus.Status = CalculatorValidationStatus.Warn;
                ValidationStatus.Component = "Panel";
                ValidationStatus.Message = $"Current of {maxCurrent} mA is above the 80% of maximum battery capacity: {BatterySizeSelected} mA";
            }
            else
            {
                ValidationStatus.Status = CalculatorValidationStatus.Pass;
                ValidationStatus.Component = "Panel";
            }
        }
    }
}
