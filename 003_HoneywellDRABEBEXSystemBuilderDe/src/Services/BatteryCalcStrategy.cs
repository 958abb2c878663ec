/*
 * Works out, for a fire panel design, the battery capacity a panel needs and the current,
 * resistance and cable-length limits of each detection loop. ExecuteCalculation first runs every
 * loop through GetLoopCalculationResults, where CalculateLoopLoad sums device currents and, for
 * the EN brand only, CalculateAdditionalLoopResistance and then CalculateLoopLength add resistance
 * and distance limits. CalculatePanelLimits then adds panel module, NAC, aux, battery-sharing and
 * custom-device currents to the loop currents, converts milliamps to amp-hours over the backup
 * times, and applies derating and spare capacity. Panel module data comes from the injected CRUD
 * operations, and each loop result gets the injected localizer.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Localization;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using BatteryCalculationConfig = Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator.BatteryCalculationConfig;
using BatteryCalculationResult = Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator.BatteryCalculationResult;
using LoopCalculationConfig = Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator.LoopCalculationConfig;
using PanelCalculationResult = Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator.PanelCalculationResult;
using PanelDetails = Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator.PanelDetails;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services
{
    /// <summary>
    /// Holds no state of its own beyond the two injected dependencies, so each result depends only
    /// on the config passed in and the module data the CRUD operations return.
    /// </summary>
    public class BatteryCalcStrategy : Core.CalculationEngine.Interfaces.IBatteryCalculationStrategy
    {
        /// <summary>
        /// Used only by GetPanelModules to fetch the electrical data of panel modules for a brand
        /// and panel variant.
        /// </summary>
        private readonly IBatteryCalcCrudOperations batteryCalcCrudOperations;

        /// <summary>
        /// Handed to every LoopCalculationResult that CalculateLoopLoad creates.
        /// </summary>
        private readonly IStringLocalizer<ProjectResource> Localizer;

        public BatteryCalcStrategy(IBatteryCalcCrudOperations batteryCalcCrudOperations, IStringLocalizer<ProjectResource> localizer)
        {
            this.batteryCalcCrudOperations = batteryCalcCrudOperations;
            Localizer = localizer;
        }

        /// <summary>
        /// Loop results must exist before CalculatePanelLimits runs, because the panel totals add
        /// each loop's peak alarm and quiescent current.
        /// </summary>
        public ViewModels.CalculationResult ExecuteCalculation(CalculationConfig inputConfig)
        {
            BatteryCalculationResult overallResult = new BatteryCalculationResult();

            // Precondition: inputConfig must be a BatteryCalculationConfig, because the as cast
            // yields null otherwise and config is dereferenced on the next line.
            var config = inputConfig as BatteryCalculationConfig;
            overallResult.BatterySizeSelected = config.DefaultBatterySize;
            // A nonzero MaxCurrentLoadCapacity is used as given; zero falls back to the default
            // battery size truncated to int, so a size of 7.5 gives a limit of 7.
            overallResult.CurrentLoadLimit = config.MaxCurrentLoadCapacity != 0 ? config.MaxCurrentLoadCapacity : (int)overallResult.BatterySizeSelected;

            overallResult.LoopResults = CalculateLoopLimits(config.ConfigOfLoopsAttached);
            overallResult.AuxCircuitsAttached = config.AuxCircuitsAttached;
            // This copies the reference to the aux details object, so the totalQuiescent and
            // totalAlaram values that CalculatePanelLimits writes into config.AuxCircuitDetails
            // later also show in the result.
            overallResult.AuxCircuitDetails = config.AuxCircuitDetails;
            CalculatePanelLimits(overallResult, inputConfig);
            return overallResult;
        }

        /// <summary>
        /// Results come back in the same order as the input configs, one result for each config. A
        /// null array throws; an empty array gives an empty result array.
        /// </summary>
        public LoopCalculationResult[] CalculateLoopLimits(LoopCalculationConfig[] loopCalculationConfigs)
        {
            List<LoopCalculationResult> loopCalculationResults = new List<LoopCalculationResult>();
            foreach (var config in loopCalculationConfigs)
            {
                LoopCalculationResult result = GetLoopCalculationResults(config);
                loopCalculationResults.Add(result);
            }
            return loopCalculationResults.ToArray();
        }

        /// <summary>
        /// Runs only on the EN path and must come before CalculateLoopLength, which reads the
        /// TotalIsolatorResistance set here and the LoopAverageAlarmCurrent this method overwrites.
        /// Running it twice on one result would add the LED and isolator currents twice.
        /// </summary>
        private void CalculateAdditionalLoopResistance(LoopCalculationConfig loopConfig, LoopCalculationResult loopResult)
        {
            var panelBasics = loopConfig.PanelBasics;
            var devicesOnLoop = loopConfig.LoopDeviceConfig;

            // Rejects a zero duty factor before the peak current is found by dividing by it.
            if (loopConfig.LoopDutyFactor.Equals(0))
            {
                throw new ArgumentException("We cannot calculate using a loop duty factor of 0!");
            }
            // When the protocol's string form is null or empty, the extra module alarm current and
            // the whole isolator resistance are both taken as zero.
            bool hasAllJustBeDevices = string.IsNullOrEmpty(loopConfig.LoopProtocol.ToString());
            // Example: an AdditionalAlarmLoadPeakCurrent of 40 with a duty factor of 0.5 adds 20
            // to the average current.
            float totalModuleCurrent = hasAllJustBeDevices ? 0f : loopConfig.AdditionalAlarmLoadPeakCurrent * loopConfig.LoopDutyFactor;

            // A loop counts as having an AV device only if at least one device has IsAVDevice set
            // to exactly "Y".
            loopResult.IsAnyAVDevicePresent = devicesOnLoop.Any(a => a.IsAVDevice == "Y");

            float leds = loopConfig.QuantityOfRemoteLEDs * loopConfig.SingleLedCurrent;
            float isolators = loopConfig.QuantityOfIsolators * loopConfig.IsolatorCurrent;

            float totalAverageAlarmCurrent = loopResult.LoopAverageAlarmCurrent;
            // LED and isolator currents are added only when the loop already draws some alarm
            // current; a loop with zero device alarm current stays at zero. Example: 100 plus 5
            // LEDs at 2 plus 4 isolators at 1 gives 114.
            totalAverageAlarmCurrent = totalAverageAlarmCurrent > 0 ? totalAverageAlarmCurrent + isolators + leds : 0;

            float currentRequired = totalAverageAlarmCurrent + totalModuleCurrent;
            // Continuing the example: 114 + 20 = 134 average, divided by a duty factor of 0.5
            // gives a peak of 268 mA.
            float peakCurrent = currentRequired / loopConfig.LoopDutyFactor;

            // Only devices whose DeviceType and DisplayName both equal "Loop Splitter" after
            // trimming count as splitters. The comparison is case-sensitive, and their
            // LoopResistance values go into the isolator resistance total.
            List<PanelDetails> loopSplitters = devicesOnLoop
                .Where(x => x.DeviceType.Trim() == "Loop Splitter" && x.DisplayName.Trim() == "Loop Splitter")
                .Select(x => x)
                .ToList();

            float totalLoopSplitterResistance = 0;

            if (loopSplitters.Count > 0)
            {
                totalLoopSplitterResistance = loopSplitters.Sum(d => d.LoopResistance);
            }

            // Example: 3 fixed isolators give 255, no splitters add 0, and 2 extra isolators at
            // 100 give 200, so the total is 455 mOhm, which is 0.455 Ohm.
            float totalIsolatorResistance = hasAllJustBeDevices ? 0f : (((loopConfig.NoOfIsolators * 85 /*Isolator resistance*/) + totalLoopSplitterResistance + (loopConfig.QuantityOfIsolators * loopConfig.IsolatorResistance)) / 1000f);  // mOhm needs converted to Ohm Divide by 1,000
            // This is the panel's overall resistance budget after removing the driver impedance
            // and detection resistance, which every loop carries.
            float maximumTotalResistance = panelBasics.MaxTotalResistance - (panelBasics.DriverImpedance + panelBasics.DetectionResistance);
            // This is the Ohm's law limit for keeping the far device at its minimum voltage.
            // Example: (24 - 17) V / 0.268 A ≈ 26.1 Ohm, and the next line then removes the driver
            // and detection resistance.
            float maxAdditionalLoopResistanceFirst = (panelBasics.VoltagePower - loopConfig.DeviceMinVoltage) / (peakCurrent / 1000);   // -- peak current in A
            maxAdditionalLoopResistanceFirst -= (panelBasics.DriverImpedance + panelBasics.DetectionResistance);
            // loop resistance will always be a maximum OPAL or CLIP resistance based on the variant selected
            float maxLoopResistance = GetLoopResistance(panelBasics, loopConfig);
            // Together with the next line this takes the smallest of three limits: the
            // voltage-drop limit, the protocol or variant limit and the panel budget. If
            // GetLoopResistance returns 0, any positive voltage-drop limit is replaced by 0.
            float compareValue = maxAdditionalLoopResistanceFirst > maxLoopResistance ? maxLoopResistance : maxAdditionalLoopResistanceFirst;
            float maxLoopResistanceForAlarmLoad = maximumTotalResistance > compareValue ? compareValue : maximumTotalResistance;
            // Subtracts what the isolators and the known wiring already use from the limit,
            // leaving the resistance still available for new cable. A negative remainder is
            // clamped to zero below.
            float quotient = maxLoopResistanceForAlarmLoad - (totalIsolatorResistance + loopConfig.KnownWiringResistance);

            if (quotient < 0)
            {
                quotient = 0;
            }

            loopResult.TotalIsolatorResistance = totalIsolatorResistance;
            loopResult.MaxAdditionalLoopResistance = quotient;
            // This replaces the device-only average with the total that includes LEDs, isolators
            // and module current, and CalculateLoopLength later divides this stored value by the
            // duty factor.
            loopResult.LoopAverageAlarmCurrent = currentRequired;
            loopResult.LoopPeakAlarmCurrent = peakCurrent;
            loopResult.DeviceAlarmCurrent = totalAverageAlarmCurrent;
            // This LED plus isolator current is later added to LoopModuleLoadCurrent and used for
            // LoopParameterUsagePercentage.
            loopResult.LoopParametersUsage = leds + isolators;
            loopResult.MaxLoopResistanceForAlarmLoad = maxLoopResistanceForAlarmLoad;
        }

        /// <summary>
        /// Returns 0 when no rule matches. The protocol check compares the string form exactly, so
        /// "Opal" in another case matches neither branch.
        /// </summary>
        public float GetLoopResistance(PanelElectricalBasics panelBasics, LoopCalculationConfig loopConfig)
        {
            // when loop resistance is chosen in EN, we must apply the correct values
            // we choose values based on the protocol (Opal/Clip) and the panel variant selected
            float resistance = 0;
            string loopProtocol = loopConfig.LoopProtocol.ToString();
            // The variant override wins over the protocol: for the EN brand with the
            // LimitToVDS2540 flag set on variant 3 or 4, the general Rpow limit is used whatever
            // the protocol.
            if (loopConfig.LimitToVDS2540 && loopConfig.BrandId == Constants.BrandId_NotifierEN
                && (loopConfig.PanelVariantId == 3 || loopConfig.PanelVariantId == 4))
            {
                resistance = panelBasics.MaxResistanceForAlarmLoadRpow;
            }
            else if (loopProtocol == "OPAL")
            {
                resistance = panelBasics.MaxResistanceForAlarmLoadRpowOpal;
            }
            else if (loopProtocol == "CLIP")
            {
                resistance = panelBasics.MaxResistanceForAlarmLoadRpowClip;
            }

            return resistance;
        }

        /// <summary>
        /// Adds panel-side currents in milliamps, adds loop currents, converts to amp-hours over
        /// the backup times, then scales by derating and spare capacity. It separates the loop
        /// share of the capacity from the module share.
        /// </summary>
        private void CalculatePanelLimits(BatteryCalculationResult overallResult, CalculationConfig inputConfig)
        {
            var config = inputConfig as BatteryCalculationConfig;
            float currentRequiredInAlarm = 0;
            float currentRequiredInNormal = 0;

            float totalAux1and2Quiescent = 0;
            float totalAux1and2Alaram = 0;

            overallResult.BrandId = config.BrandId;

            // A new result never has a PanelResult yet, so this starts both module totals at zero;
            // the code below only adds to them.
            if (overallResult.PanelResult == null)
            {
                overallResult.PanelResult = new PanelCalculationResult()
                {
                    TotalModulesCurrentInAlarmMode = 0f,
                    TotalModulesCurrentInNormalOperation = 0f
                };
            }

            // The alarm backup time is given in minutes, so 30 becomes 0.5 hours. The normal
            // backup time is used as given.
            overallResult.PanelResult.BackupTimeAlarmOperationInHours = config.BackupTimeAlarmOperation / 60f;
            overallResult.PanelResult.BackupTimeAlarmOperationInMins = config.BackupTimeAlarmOperation;
            overallResult.PanelResult.BackupTimeNormalOperationInHours = config.BackupTimeNormalOperation;

            // Fetches the module data for this brand and variant once, so that each configured
            // module id below can be looked up in it.
            List<PanelModuleElectricalData> panelModulesList = GetPanelModulesList(config.BrandId, config.PanelVariant);

            if (config.PanelModulesAndCounts.Any())
            {
                foreach (var moduleId in config.PanelModulesAndCounts.Keys)
                {
                    int count = config.PanelModulesAndCounts[moduleId];
                    // A module id missing from the fetched data is skipped and adds no current.
                    // Each matching module adds its per-unit current times its count, for example
                    // 3 × 20 mA = 60 mA quiescent.
                    var module = panelModulesList.FirstOrDefault(x => x.Id == moduleId);
                    if (module != null)
                    {
                        overallResult.PanelResult.TotalModulesCurrentInNormalOperation += module.Quiescent * count;
                        overallResult.PanelResult.TotalModulesCurrentInAlarmMode += module.Alarms * count;
                    }
                }
            }

            foreach (var NACCircuit in config.NACCircuitAttached)
            {
                overallResult.PanelResult.TotalModulesCurrentInNormalOperation += NACCircuit.NACQuiscent;
                overallResult.PanelResult.TotalModulesCurrentInAlarmMode += NACCircuit.NACAlaram;
            }

            // AuxCircuitsAttached is a list of arrays; null or empty inner arrays are skipped. The
            // aux totals are also kept apart so they can be written into the aux details.
            if (config.AuxCircuitsAttached != null && config.AuxCircuitsAttached.Count > 0)
            {
                foreach (var auxCircuit in config.AuxCircuitsAttached)
                {
                    if (auxCircuit != null && auxCircuit.Length > 0)
                    {
                        foreach (var aux in auxCircuit)
                        {
                            overallResult.PanelResult.TotalModulesCurrentInNormalOperation += aux.quiescent;
                            overallResult.PanelResult.TotalModulesCurrentInAlarmMode += aux.alaram;
                            totalAux1and2Quiescent += aux.quiescent;
                            totalAux1and2Alaram += aux.alaram;
                        }
                    }
                }

                if (config.AuxCircuitDetails != null)
                {
                    // Writing into config.AuxCircuitDetails also updates the result's
                    // AuxCircuitDetails, because ExecuteCalculation copied the same reference.
                    config.AuxCircuitDetails.totalQuiescent = totalAux1and2Quiescent;
                    config.AuxCircuitDetails.totalAlaram = totalAux1and2Alaram;
                }
            }

            foreach (var auxCircuit in config.BatterySharingAttached)
            {
                overallResult.PanelResult.TotalModulesCurrentInNormalOperation += auxCircuit.BatterySharingQuiscent;
                overallResult.PanelResult.TotalModulesCurrentInAlarmMode += auxCircuit.BatterySharingAlaram;
            }

            foreach (var customDevice in config.CustomDeviceAttached)
            {
                overallResult.PanelResult.TotalModulesCurrentInNormalOperation += customDevice.CustomDeviceQuiscent;
                overallResult.PanelResult.TotalModulesCurrentInAlarmMode += customDevice.CustomDeviceAlaram;
            }

            // Only the EN brand adds the extra custom device currents from ModuleParameters, and
            // it also reports them as the aux alarm and standby currents. A null ModuleParameters
            // adds 0.
            if (config.BrandId == Constants.BrandId_NotifierEN)
            {
                overallResult.PanelResult.TotalModulesCurrentInNormalOperation += config.ModuleParameters?.CustomDeviceQuiscent ?? 0f;
                overallResult.PanelResult.TotalModulesCurrentInAlarmMode += config.ModuleParameters?.CustomDeviceAlaram ?? 0f;
                overallResult.PanelResult.AuxAlaramCurrent = config.ModuleParameters?.CustomDeviceAlaram ?? 0f;
                overallResult.PanelResult.AuxStandbyCurrent = config.ModuleParameters?.CustomDeviceQuiscent ?? 0f;
            }

            currentRequiredInAlarm += overallResult.PanelResult.TotalModulesCurrentInAlarmMode;
            currentRequiredInNormal += overallResult.PanelResult.TotalModulesCurrentInNormalOperation;
            overallResult.PanelResult.TotalLoopCurrentInAlarmMode = 0f;
            overallResult.PanelResult.TotalLoopCurrentInNormalOperation = 0f;

            foreach (LoopCalculationResult loop in overallResult.LoopResults)
            {
                // For alarm the loop's peak current is counted, not its average, so on the EN path
                // the duty factor raises the panel's alarm load.
                currentRequiredInAlarm += loop.LoopPeakAlarmCurrent;
                currentRequiredInNormal += loop.DeviceQuiescentCurrent;
                overallResult.PanelResult.TotalLoopCurrentInAlarmMode += loop.LoopPeakAlarmCurrent;
                overallResult.PanelResult.TotalLoopCurrentInNormalOperation += loop.DeviceQuiescentCurrent;
            }

            // Milliamps become amps here. The fields are named Ah, but they only become amp-hours
            // when multiplied by hours below.
            overallResult.PanelResult.InAlarmLoadCurrentInAh = currentRequiredInAlarm / 1000;
            overallResult.PanelResult.StandByLoadCurrentInAh = currentRequiredInNormal / 1000;

            // Each load is rounded to 3 decimals before the hours are applied. Example: 1500 mA
            // gives 1.5 A × 0.5 h = 0.75 Ah in alarm, and 200 mA gives 0.2 A × 24 = 4.8 in
            // standby, for a total of 5.55.
            overallResult.PanelResult.BatteryCapacityRequiredInAlarm = (float)Math.Round(overallResult.PanelResult.InAlarmLoadCurrentInAh, 3) * overallResult.PanelResult.BackupTimeAlarmOperationInHours;
            overallResult.PanelResult.BatteryCapacityRequiredInStandBy = (float)Math.Round(overallResult.PanelResult.StandByLoadCurrentInAh, 3) * overallResult.PanelResult.BackupTimeNormalOperationInHours;
            // Percentages become fractions: a derating of 125 gives 1.25 and a spare capacity of
            // 20 gives 0.2.
            overallResult.PanelResult.DeratingFactor = (float)Math.Round(config.DeratingFactor / 100f, 3);
            overallResult.PanelResult.SpareCapacity = (float)Math.Round(config.SpareCapacity / 100f, 3);
            overallResult.PanelResult.TotalCurrentLoad = overallResult.PanelResult.BatteryCapacityRequiredInAlarm + overallResult.PanelResult.BatteryCapacityRequiredInStandBy;
            overallResult.PanelResult.BatteryCapacityRequired = overallResult.PanelResult.TotalCurrentLoad;
            // The loop share is computed directly in milliamp-hours and divided by 1000, without
            // the 3-decimal rounding used for the totals, so small differences from the rounded
            // totals can appear.
            overallResult.PanelResult.BatteryCapacityRequiredforLoops = ((overallResult.PanelResult.TotalLoopCurrentInAlarmMode * overallResult.PanelResult.BackupTimeAlarmOperationInHours) + (overallResult.PanelResult.TotalLoopCurrentInNormalOperation * overallResult.PanelResult.BackupTimeNormalOperationInHours)) / 1000;
            if (overallResult.PanelResult.DeratingFactor > 0)
            {
                // Derating multiplies and is skipped when zero or negative. Continuing the
                // example, 5.55 × 1.25 = 6.9375.
                overallResult.PanelResult.BatteryCapacityRequired = (overallResult.PanelResult.BatteryCapacityRequired * overallResult.PanelResult.DeratingFactor);
                overallResult.PanelResult.BatteryCapacityRequiredforLoops = (overallResult.PanelResult.BatteryCapacityRequiredforLoops * overallResult.PanelResult.DeratingFactor);
            }

            if (overallResult.PanelResult.SpareCapacity > 0)
            {
                // Spare capacity adds a fraction on top, after derating. Continuing the example,
                // 6.9375 + 6.9375 × 0.2 = 8.325.
                overallResult.PanelResult.BatteryCapacityRequired = (overallResult.PanelResult.BatteryCapacityRequired + (overallResult.PanelResult.BatteryCapacityRequired * overallResult.PanelResult.SpareCapacity));
                overallResult.PanelResult.BatteryCapacityRequiredforLoops = (overallResult.PanelResult.BatteryCapacityRequiredforLoops + (overallResult.PanelResult.BatteryCapacityRequiredforLoops * overallResult.PanelResult.SpareCapacity));
            }

            // The module share is whatever remains after removing the loop share, so both shares
            // carry the same derating and spare scaling.
            overallResult.PanelResult.BatteryCapacityRequiredforModules = (overallResult.PanelResult.BatteryCapacityRequired - overallResult.PanelResult.BatteryCapacityRequiredforLoops);
            // Rounds the required capacity up to a whole number, so 8.325 gives 9.
            overallResult.PanelResult.NumberOfChargersRequired = (int)Math.Ceiling(overallResult.PanelResult.BatteryCapacityRequired);
            overallResult.PanelResult.Modules = config.PanelModulesAndCounts;
            overallResult.PanelResult.BatterySizeSelected = config.DefaultBatterySize;
            overallResult.PanelResult.SetValidationStatus();
        }

        /// <summary>
        /// There are two ways to load a loop. In worst case, fixed currents from
        /// SimpleCalculationData are used; otherwise the currents of the listed devices are summed.
        /// Either way the result ends up holding this loopConfig as InputConfigurationUsed.
        /// </summary>
        private LoopCalculationResult CalculateLoopLoad(LoopCalculationConfig loopConfig)
        {
            float aggregateDeviceAlarmCurrentInMilliAmps = 0f;
            float aggregateDeviceQuiescentCurrentInMilliAmps = 0f;
            LoopCalculationResult loopCalculationResult = new LoopCalculationResult(Localizer);

            if (loopConfig.IsWorstCaseScenario)
            {
                var deviceData = loopConfig.SimpleCalculationData;
                if (deviceData != null)
                {
                    // float.Parse uses the current culture and throws on text that is not a
                    // number. If SimpleCalculationData is null, the result keeps zero currents and
                    // counts.
                    aggregateDeviceQuiescentCurrentInMilliAmps = float.Parse(deviceData.NormalCurrent);
                    aggregateDeviceAlarmCurrentInMilliAmps = float.Parse(deviceData.AlarmCurrent);

                    loopCalculationResult.DeviceQuiescentCurrent = aggregateDeviceQuiescentCurrentInMilliAmps;
                    loopCalculationResult.DeviceAlarmCurrent = aggregateDeviceAlarmCurrentInMilliAmps;
                    // With no per-device data, the single alarm figure serves as device, peak and
                    // average alarm current.
                    loopCalculationResult.LoopPeakAlarmCurrent = aggregateDeviceAlarmCurrentInMilliAmps;
                    loopCalculationResult.LoopAverageAlarmCurrent = aggregateDeviceAlarmCurrentInMilliAmps;

                    loopCalculationResult.InputConfigurationUsed = new LoopCalculationConfig();
                    loopCalculationResult.InputConfigurationUsed.DeviceTypesAndCounts = new Dictionary<int, int>();

                    loopCalculationResult.TotalNumberOfDevices = loopConfig.MaxDetectorsCount + loopConfig.MaxModulesCount;
                    loopCalculationResult.TotalNumberOfDetectors = loopConfig.MaxDetectorsCount;
                    loopCalculationResult.TotalNumberOfModules = loopConfig.MaxModulesCount;
                }
            }
            else
            {
                // These counts match HardwareType without regard to case, and modules count only
                // devices with the module key. CalculateLoopCurrents puts every device that is not
                // a detector or base into the module totals, so the module count and the module
                // current can cover different devices.
                List<PanelDetails> devicesOnLoop = GetDetectorsList(loopConfig.LoopDeviceConfig);
                List<PanelDetails> modulesOnLoop = GetLoopModulesList(loopConfig.LoopDeviceConfig);
                List<PanelDetails> intelligentBaseDevices = GetIntelligentBaseDeviceList(loopConfig.LoopDeviceConfig);

                // The device total counts isolators as devices on top of the listed ones.
                loopCalculationResult.TotalNumberOfDevices = loopConfig.LoopDeviceConfig.Count + loopConfig.QuantityOfIsolators;
                loopCalculationResult.TotalNumberOfDetectors = devicesOnLoop.Count;
                loopCalculationResult.TotalNumberOfModules = modulesOnLoop.Count;
                loopCalculationResult.TotalNumberOfIntelligentBaseDevices = intelligentBaseDevices.Count;

                CalculateLoopCurrents(loopCalculationResult, loopConfig.LoopDeviceConfig, loopConfig.AlarmLoadLimit);
            }

            loopCalculationResult.InputConfigurationUsed = loopConfig;
            return loopCalculationResult;
        }

        /// <summary>
        /// Carries out the calculations specific to EN variant panels.
        /// </summary>
        /// <param name="preliminaryResult">The preliminary result of calculation</param>
        /// <param name="loopConfig">The LoopCalculationConfig</param>
        private void PerformNotifierENSpecificCalculations(LoopCalculationResult preliminaryResult, LoopCalculationConfig loopConfig)
        {
            // Order matters: the resistance step sets TotalIsolatorResistance and the final
            // average current, and CalculateLoopLength reads both.
            CalculateAdditionalLoopResistance(loopConfig, preliminaryResult);
            CalculateLoopLength(loopConfig, preliminaryResult);

            preliminaryResult.QuantityOfRemoteLEDs = loopConfig.QuantityOfRemoteLEDs;
            preliminaryResult.QuantityOfIsolators = loopConfig.QuantityOfIsolators;
            preliminaryResult.CableType = loopConfig.CableType?.DisplayName ?? string.Empty;
            preliminaryResult.LoopDutyFactor = loopConfig.LoopDutyFactor;
            // Adds the LED and isolator current from LoopParametersUsage to the module load, so it
            // is part of ModuleCurrentPowerUsagePercentage.
            preliminaryResult.LoopModuleLoadCurrent = preliminaryResult.LoopModuleLoadCurrent + preliminaryResult.LoopParametersUsage;
            // Recomputes the device total from the device list and isolators; in the worst-case
            // path this replaces the detector plus module maxima set earlier.
            preliminaryResult.TotalNumberOfDevices = loopConfig.LoopDeviceConfig.Count + loopConfig.QuantityOfIsolators;
            preliminaryResult.NoOfIsolators = loopConfig.NoOfIsolators;
        }

        /// <summary>
        /// Works out three lengths in metres: a communications limit from the cable resistance
        /// upper limit, a power limit from the voltage drop, and a no-fault length that is the
        /// smaller of the two kinds of limit and is capped at 3500.
        /// </summary>
        private void CalculateLoopLength(LoopCalculationConfig loopConfig, LoopCalculationResult loopResult)
        {
            var panelBasics = loopConfig.PanelBasics;
            // Guards the three divisions by SpecificCableResistance below.
            if (loopConfig.SpecificCableResistance.Equals(0))
            {
                throw new ArgumentException("We cannot calculate using a specific cable resistance of 0!");
            }

            // max Comms Distance To Load For Spur Wire (in m)   Q4
            // those numbers need multiplied by 1000 because specificcableresistance needs to be in meter, not mm
            float upperLimitComms = panelBasics.CableResistanceUpperLimit - loopResult.TotalIsolatorResistance;
            // Example: (40 - 0.455) / 15 × 1000 ≈ 2636 m.
            float maxcommsDistanceToLoadForSpurWire = (upperLimitComms / loopConfig.SpecificCableResistance) * 1000;

            // max Power Distance To Load For Spur Wire  (in m)    Q8
            float peakCurrent = loopResult.LoopAverageAlarmCurrent / loopConfig.LoopDutyFactor;

            // Same voltage-drop limit as in CalculateAdditionalLoopResistance, recomputed from the
            // stored average, which already includes LEDs, isolators and module current.
            float maxAdditionalLoopResistanceFirst = (panelBasics.VoltagePower - loopConfig.DeviceMinVoltage) / (peakCurrent / 1000);   // -- peak current in A
            maxAdditionalLoopResistanceFirst -= (panelBasics.DriverImpedance + panelBasics.DetectionResistance);

            float maxLoopResistance = 0;
            float selectedLoopResistance = 0;
            // Only the EN brand caps the voltage-drop limit by the protocol or variant resistance;
            // other brands use it uncapped.
            if (loopConfig.BrandId == Constants.BrandId_NotifierEN)
            {
                // loop resistance will always be a maximum OPAL or CLIP resistance based on the variant selected
                maxLoopResistance = GetLoopResistance(panelBasics, loopConfig);
                selectedLoopResistance = maxAdditionalLoopResistanceFirst > maxLoopResistance ? maxLoopResistance : maxAdditionalLoopResistanceFirst;
            }
            else
            {
                selectedLoopResistance = maxAdditionalLoopResistanceFirst;
            }

            float powerUpperLimit = loopResult.TotalIsolatorResistance + loopConfig.KnownWiringResistance;
            // Example: a selected limit of 20 minus 0.455 isolator and 2 wiring resistance gives
            // 17.545; divided by 15 and multiplied by 1000 that is about 1170 m, and a negative
            // value is clamped to 0.
            float quotient = (selectedLoopResistance - powerUpperLimit) / loopConfig.SpecificCableResistance;

            float maxPowerDistanceToLoadForSpurWire = quotient * 1000;

            if (maxPowerDistanceToLoadForSpurWire < 0)
            {
                maxPowerDistanceToLoadForSpurWire = 0;
            }

            // max Cable Length For Given Loop No Faults (in m)     Q11
            float maxCableLengthForGivenLoopNoFaults = 0;
            // Unlike the spur power limit, the no-fault length also subtracts the known series
            // fault resistance.
            float powerLimit = loopResult.TotalIsolatorResistance + loopConfig.KnownWiringResistance + loopConfig.KnownSeriesFaultResistance;

            // Takes the smaller of the cable resistance upper limit and the selected loop
            // resistance.
            float panelLimit = panelBasics.CableResistanceUpperLimit > selectedLoopResistance ? selectedLoopResistance : panelBasics.CableResistanceUpperLimit;
            maxCableLengthForGivenLoopNoFaults = ((panelLimit - powerLimit) / loopConfig.SpecificCableResistance) * 1000;
            maxCableLengthForGivenLoopNoFaults = (float)Math.Round(maxCableLengthForGivenLoopNoFaults, 3);

            // The no-fault length is reduced to the communications distance before that distance
            // is capped at 3500, so both end no higher than 3500.
            if (maxcommsDistanceToLoadForSpurWire < maxCableLengthForGivenLoopNoFaults)
            {
                maxCableLengthForGivenLoopNoFaults = maxcommsDistanceToLoadForSpurWire;
            }

            if (maxcommsDistanceToLoadForSpurWire > 3500f)
            {
                maxcommsDistanceToLoadForSpurWire = 3500f;
            }

            if (maxCableLengthForGivenLoopNoFaults > 3500f)
            {
                maxCableLengthForGivenLoopNoFaults = 3500f;
            }

            loopResult.LoopPeakAlarmCurrent = peakCurrent;
            loopResult.MaxCommsDistanceToLoadForSpurWire = maxcommsDistanceToLoadForSpurWire;
            loopResult.MaxPowerDistanceToLoadForSpurWire = maxPowerDistanceToLoadForSpurWire;
            // Negative lengths are reported as 0, and the value is rounded to 3 decimals again
            // after capping.
            loopResult.MaxCableLengthForGivenLoopNoFaults = maxCableLengthForGivenLoopNoFaults < 0 ? 0 : (float)Math.Round(maxCableLengthForGivenLoopNoFaults, 3);
        }

        /// <summary>
        /// A null or empty device list leaves every current on the result untouched. A nonzero
        /// alarmLoadLimit hands the work to CalculateAlarmCurrentBasedOnAlarmLimit; otherwise every
        /// device counts its full alarm current.
        /// </summary>
        private static void CalculateLoopCurrents(LoopCalculationResult loopCalculationResult, List<PanelDetails> devicesOnLoop, int alarmLoadLimit = 0)
        {
            float totalDeviceAlarmCurrent = 0;
            float totalDeviceQuiescentCurrent = 0;
            float totalDetectorAlarmCurrent = 0;
            float totalModuleAlarmCurrent = 0;
            float totalDetectorQuiescentCurrent = 0;
            float totalModuleQuiescentCurrent = 0;
            float totalIntelligentBaseAlarmCurrent = 0;
            float totalIntelligentBaseQuiscentCurrent = 0;

            if (devicesOnLoop != null && devicesOnLoop.Any())
            {
                if (alarmLoadLimit != 0)
                {
                    CalculateAlarmCurrentBasedOnAlarmLimit(devicesOnLoop, loopCalculationResult, alarmLoadLimit);
                }
                else
                {
                    devicesOnLoop.ForEach(d =>
                    {
                        totalDeviceAlarmCurrent += d.AlarmCurrent.ToFloat();
                        totalDeviceQuiescentCurrent += d.NormalCurrent.ToFloat();

                        // Here HardwareType is compared by exact case. Detectors and the two kinds
                        // of intelligent base get their own totals, and every other type falls
                        // into the module totals.
                        if (d.HardwareType == Constants.DeviceDetectorKey)
                        {
                            totalDetectorAlarmCurrent += d.AlarmCurrent.ToFloat();
                            totalDetectorQuiescentCurrent += d.NormalCurrent.ToFloat();
                        }
                        else if (d.HardwareType == Constants.IntelligentBase || d.HardwareType == Constants.SounderIntelligentBase)
                        {
                            totalIntelligentBaseAlarmCurrent += d.AlarmCurrent.ToFloat();
                            totalIntelligentBaseQuiscentCurrent += d.NormalCurrent.ToFloat();
                        }
                        else
                        {
                            totalModuleAlarmCurrent += d.AlarmCurrent.ToFloat();
                            totalModuleQuiescentCurrent += d.NormalCurrent.ToFloat();
                        }
                    });
                    AssignLoopCurrents(loopCalculationResult,
                    totalDeviceAlarmCurrent,
                    totalDeviceQuiescentCurrent,
                    totalDetectorAlarmCurrent,
                    totalModuleAlarmCurrent,
                    totalDetectorQuiescentCurrent,
                    totalModuleQuiescentCurrent,
                    totalIntelligentBaseAlarmCurrent,
                    totalIntelligentBaseQuiscentCurrent);
                }
            }
        }

        private static void AssignLoopCurrents(LoopCalculationResult loopCalculationResult,
            float totalDeviceAlarmCurrent, float totalDeviceQuiescentCurrent, float totalDetectorAlarmCurrent,
            float totalModuleAlarmCurrent, float totalDetectorQuiescentCurrent, float totalModuleQuiescentCurrent,
            float totalIntelligentBaseAlarmCurrent, float totalintelligentBaseQuiscentCurrent)
        {
            // Each class's load current is the larger of its alarm and quiescent totals. Example:
            // modules at 30 mA alarm and 12 mA quiescent give 30.
            loopCalculationResult.LoopModuleLoadCurrent = Math.Max(totalModuleAlarmCurrent, totalModuleQuiescentCurrent);
            loopCalculationResult.LoopDetectorLoadCurrent = Math.Max(totalDetectorAlarmCurrent, totalDetectorQuiescentCurrent);
            loopCalculationResult.LoopIntelligentBaseLoadCurrent = Math.Max(totalIntelligentBaseAlarmCurrent, totalintelligentBaseQuiscentCurrent);

            // Average and peak are both set to the plain alarm sum. Only the EN path later changes
            // them, adding extra current and dividing by the duty factor.
            loopCalculationResult.LoopAverageAlarmCurrent = totalDeviceAlarmCurrent;
            loopCalculationResult.DetectorAverageAlarmCurrent = totalDetectorAlarmCurrent;
            loopCalculationResult.ModuleAverageAlarmCurrent = totalModuleAlarmCurrent;

            loopCalculationResult.LoopPeakAlarmCurrent = totalDeviceAlarmCurrent;
            loopCalculationResult.DetectorPeakAlarmCurrent = totalDetectorAlarmCurrent;
            loopCalculationResult.ModulePeakAlarmCurrent = totalModuleAlarmCurrent;

            loopCalculationResult.DeviceQuiescentCurrent = totalDeviceQuiescentCurrent;
            loopCalculationResult.DetectorQuiescentCurrent = totalDetectorQuiescentCurrent;
            loopCalculationResult.DeviceModuleQuiescentCurrent = totalModuleQuiescentCurrent;

            loopCalculationResult.DetectorAlarmCurrent = totalDetectorAlarmCurrent;
            loopCalculationResult.DeviceAlarmCurrent = totalDeviceAlarmCurrent;
            loopCalculationResult.DeviceModuleAlarmCurrent = totalModuleAlarmCurrent;
            loopCalculationResult.IntelligentBaseAlarmCurrent = totalIntelligentBaseAlarmCurrent;
            loopCalculationResult.IntelligentBaseQuiscentCurrent = totalintelligentBaseQuiscentCurrent;

        }

        /// <summary>
        /// Only the alarmLoadLimit devices with the highest alarm current among those with
        /// EnableAlarmLoadLimit set draw alarm current; the other enabled devices count their
        /// normal current as their alarm current. Devices without the flag always count their full
        /// alarm current.
        /// </summary>
        private static void CalculateAlarmCurrentBasedOnAlarmLimit(List<PanelDetails> devicesOnLoop, LoopCalculationResult loopCalculationResult, int alarmLoadLimit)
        {
            float totalDeviceAlarmCurrent = 0;
            float totalDeviceQuiescentCurrent = 0;
            float totalDetectorAlarmCurrent = 0;
            float totalModuleAlarmCurrent = 0;
            float totalDetectorQuiescentCurrent = 0;
            float totalModuleQuiescentCurrent = 0;
            float totalIntelligentBaseAlarmCurrent = 0;
            float totalIntelligentBaseQuiscentCurrent = 0;

            // Sorting by alarm current, largest first, means the devices allowed full alarm
            // current are the heaviest ones, giving the worst-case load within the limit.
            List<PanelDetails> devicesAlarmEnabled = devicesOnLoop.Where(a => a.EnableAlarmLoadLimit)
                       .OrderByDescending(a => a.AlarmCurrent.ToFloat()).ToList();
            List<PanelDetails> devicesAlarmDisabled = devicesOnLoop.Where(a => a.EnableAlarmLoadLimit == false).ToList();

            if (devicesAlarmEnabled != null && devicesAlarmEnabled.Any())
            {
                int loopAlarmLoad = alarmLoadLimit;
                devicesAlarmEnabled.ForEach(device =>
                {
                    // The counter counts down from the limit, so it reaches zero only from a
                    // positive start. A negative limit never reaches zero, and every enabled
                    // device then draws full alarm current. Example: a limit of 2 with alarm
                    // currents 5, 3 and 1 and normal currents 0.3 gives 5 + 3 + 0.3 = 8.3.
                    if (loopAlarmLoad != 0)
                    {
                        totalDeviceAlarmCurrent += device.AlarmCurrent.ToFloat();
                        totalDeviceQuiescentCurrent += device.NormalCurrent.ToFloat();

                        if (device.HardwareType == Constants.DeviceDetectorKey)
                        {
                            totalDetectorAlarmCurrent += device.AlarmCurrent.ToFloat();
                            totalDetectorQuiescentCurrent += device.NormalCurrent.ToFloat();
                        }
                        else if (device.HardwareType == Constants.IntelligentBase || device.HardwareType == Constants.SounderIntelligentBase)
                        {
                            totalIntelligentBaseAlarmCurrent += device.AlarmCurrent.ToFloat();
                            totalIntelligentBaseQuiscentCurrent += device.NormalCurrent.ToFloat();
                        }
                        else
                        {
                            totalModuleAlarmCurrent += device.AlarmCurrent.ToFloat();
                            totalModuleQuiescentCurrent += device.NormalCurrent.ToFloat();
                        }

                        loopAlarmLoad--;
                    }
                    else
                    {
                        totalDeviceAlarmCurrent += device.NormalCurrent.ToFloat();
                        totalDeviceQuiescentCurrent += device.NormalCurrent.ToFloat();

                        if (device.HardwareType == Constants.DeviceDetectorKey)
                        {
                            totalDetectorAlarmCurrent += device.NormalCurrent.ToFloat();
                            totalDetectorQuiescentCurrent += device.NormalCurrent.ToFloat();
                        }
                        else if (device.HardwareType == Constants.IntelligentBase || device.HardwareType == Constants.SounderIntelligentBase)
                        {
                            // Intelligent bases past the limit still add their full alarm current
                            // to the base totals, though the device total above receives only
                            // their normal current.
                            totalIntelligentBaseAlarmCurrent += device.AlarmCurrent.ToFloat();
                            totalIntelligentBaseQuiscentCurrent += device.NormalCurrent.ToFloat();
                        }
                        else
                        {
                            totalModuleAlarmCurrent += device.NormalCurrent.ToFloat();
                            totalModuleQuiescentCurrent += device.NormalCurrent.ToFloat();
                        }
                    }
                });
            }

            if (devicesAlarmDisabled != null && devicesAlarmDisabled.Any())
            {
                devicesAlarmDisabled.ForEach(d =>
                {
                    totalDeviceAlarmCurrent += d.AlarmCurrent.ToFloat();
                    totalDeviceQuiescentCurrent += d.NormalCurrent.ToFloat();

                    if (d.HardwareType == Constants.DeviceDetectorKey)
                    {
                        totalDetectorAlarmCurrent += d.AlarmCurrent.ToFloat();
                        totalDetectorQuiescentCurrent += d.NormalCurrent.ToFloat();
                    }
                    else if (d.HardwareType == Constants.IntelligentBase || d.HardwareType == Constants.SounderIntelligentBase)
                    {
                        totalIntelligentBaseAlarmCurrent += d.AlarmCurrent.ToFloat();
                        totalIntelligentBaseQuiscentCurrent += d.NormalCurrent.ToFloat();
                    }
                    else
                    {
                        totalModuleAlarmCurrent += d.AlarmCurrent.ToFloat();
                        totalModuleQuiescentCurrent += d.NormalCurrent.ToFloat();
                    }
                });
            }

            AssignLoopCurrents(loopCalculationResult,
            totalDeviceAlarmCurrent,
            totalDeviceQuiescentCurrent,
            totalDetectorAlarmCurrent,
            totalModuleAlarmCurrent,
            totalDetectorQuiescentCurrent,
            totalModuleQuiescentCurrent,
            totalIntelligentBaseAlarmCurrent,
            totalIntelligentBaseQuiscentCurrent);
        }

        /// <summary>
        /// Matches HardwareType against the detector key without regard to case. A device with a
        /// null HardwareType throws here.
        /// </summary>
        private static List<PanelDetails> GetDetectorsList(List<PanelDetails> deviceList)
        {
            return deviceList.Where(device =>
                 device.HardwareType.ToLower().Equals(Constants.DeviceDetectorKey.ToLower())).ToList();
        }

        private static List<PanelDetails> GetLoopModulesList(List<PanelDetails> deviceList)
        {
            return deviceList.Where(device =>
                 device.HardwareType.ToLower().Equals(Constants.DeviceModulesKey.ToLower())).ToList();
        }

        private static List<PanelDetails> GetIntelligentBaseDeviceList(List<PanelDetails> deviceList)
        {
            return deviceList.Where(device =>
                 device.HardwareType.ToLower().Equals(Constants.SounderIntelligentBase.ToLower()) || device.HardwareType.ToLower().Equals(Constants.IntelligentBase.ToLower())).ToList();
        }

        /// <summary>
        /// Serializing the CRUD result to JSON and reading it back converts it to a
        /// List&lt;PanelModuleElectricalData&gt; by property name.
        /// </summary>
        private List<PanelModuleElectricalData> GetPanelModulesList(int brandId, string panelVariant)
        {
            return JsonConvert.DeserializeObject<List<PanelModuleElectricalData>>(GetPanelModules(brandId, panelVariant));
        }

        private string GetPanelModules(int brandId, string panelVariant)
        {
            return JsonConvert.SerializeObject(batteryCalcCrudOperations.GetPanelModules(brandId, panelVariant));
        }

        /// <summary>
        /// Builds one loop's result in order: load currents, then the configured limits, then for
        /// the EN brand the resistance and length limits and their validation list, and finally
        /// ratios and the overall validation status. Changing the order would change the ratios,
        /// because the EN steps rewrite the peak current.
        /// </summary>
        public LoopCalculationResult GetLoopCalculationResults(LoopCalculationConfig loopConfig)
        {
            var preliminaryResult = CalculateLoopLoad(loopConfig);
            preliminaryResult.MaxLoopCurrent = loopConfig.MaxLoopCurrent;
            preliminaryResult.InputConfigurationUsed = loopConfig;
            preliminaryResult.MaxLoopAlarmCurrent = loopConfig.MaxSlcAlarmCapacity;
            preliminaryResult.MaxLoopQuiscentCurrent = loopConfig.MaxSlcStandByCapacity;
            if (loopConfig.BrandId == Constants.BrandId_NotifierEN)
            {
                PerformNotifierENSpecificCalculations(preliminaryResult, loopConfig);
                preliminaryResult.SetValidationStatusList();

                // The usage values are ratios, not scaled to 100. Example: a peak of 268 against a
                // MaxLoopCurrent of 400 gives 0.67. On the EN path the detector, module and
                // LED/isolator loads are measured against the maximum current times the duty
                // factor.
                preliminaryResult.CurrentPowerUsagePercentage = preliminaryResult.LoopPeakAlarmCurrent / preliminaryResult.MaxLoopCurrent;
                preliminaryResult.DetectorCurrentPowerUsagePercentage = preliminaryResult.LoopDetectorLoadCurrent / (preliminaryResult.MaxLoopCurrent * preliminaryResult.LoopDutyFactor);
                preliminaryResult.ModuleCurrentPowerUsagePercentage = preliminaryResult.LoopModuleLoadCurrent / (preliminaryResult.MaxLoopCurrent * preliminaryResult.LoopDutyFactor);
                preliminaryResult.LoopParameterUsagePercentage = preliminaryResult.LoopParametersUsage / (preliminaryResult.MaxLoopCurrent * preliminaryResult.LoopDutyFactor);
            }
            else
            {
                preliminaryResult.CurrentPowerUsagePercentage = preliminaryResult.LoopPeakAlarmCurrent / preliminaryResult.MaxLoopCurrent;
                preliminaryResult.DetectorCurrentPowerUsagePercentage = preliminaryResult.LoopDetectorLoadCurrent / preliminaryResult.MaxLoopCurrent;
                preliminaryResult.ModuleCurrentPowerUsagePercentage = preliminaryResult.LoopModuleLoadCurrent / preliminaryResult.MaxLoopCurrent;
            }

            preliminaryResult.IntelligentBasePowerUsagePercentage = preliminaryResult.LoopIntelligentBaseLoadCurrent / preliminaryResult.MaxLoopCurrent;
            // Only the EN path sets TotalIsolatorResistance in this class, so for other brands
            // this sum uses whatever the result already held.
            preliminaryResult.CalculatedLoopImpedanceForGivenLoop = loopConfig.KnownWiringResistance + preliminaryResult.TotalIsolatorResistance + loopConfig.KnownSeriesFaultResistance;
            preliminaryResult.InputConfigurationUsed = loopConfig;
            // An alarm or standby capacity within float.Epsilon of zero gives a ratio of 0 instead
            // of a division by zero.
            preliminaryResult.AlarmCurrentUsagePercentage = Math.Abs(loopConfig.MaxSlcAlarmCapacity) < float.Epsilon ? 0 : preliminaryResult.DeviceAlarmCurrent / loopConfig.MaxSlcAlarmCapacity;
            preliminaryResult.StandByCurrentUsagePercentage = Math.Abs(loopConfig.MaxSlcStandByCapacity) < float.Epsilon ? 0 : preliminaryResult.DeviceQuiescentCurrent / loopConfig.MaxSlcStandByCapacity;
            // Compares this loop's peak alarm current with the current the whole system has
            // available.
            preliminaryResult.LoopToSystemLoadPercentage = preliminaryResult.LoopPeakAlarmCurrent / loopConfig.MaxCurrentAvailable;
            preliminaryResult.SetValidationStatus();

            return preliminaryResult;
        }
    }
}
