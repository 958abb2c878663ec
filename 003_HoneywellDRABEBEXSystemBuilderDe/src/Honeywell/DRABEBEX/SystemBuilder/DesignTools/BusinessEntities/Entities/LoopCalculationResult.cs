///////////////////////////////////////////////////////////
//  File:       LoopCalculationResult.cs
///////////////////////////////////////////////////////////
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Localization;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.Interfaces;
using Microsoft.Extensions.Localization;
using System;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    /// <summary>
    /// Stores the results of one loop calculation. The two validation methods read
    /// InputConfigurationUsed, LoopPeakAlarmCurrent, IsAnyAVDevicePresent and
    /// MaxCableLengthForGivenLoopNoFaults. Set all of these before calling either method, because a
    /// null InputConfigurationUsed throws a NullReferenceException.
    /// </summary>
    public class LoopCalculationResult: IValidate
    {
        /// <summary>
        /// Supplied through the constructor and used only to build the validation messages from
        /// resource keys; a null localizer fails when a validation method runs.
        /// </summary>
        readonly IStringLocalizer<ProjectResource> Localizer;
        public LoopCalculationResult(IStringLocalizer<ProjectResource> localizer)
        {
            Localizer = localizer;
        }
        public int TotalNumberOfDevices { get; set; }

        public int TotalNumberOfDetectors { get; set; }

        public int TotalNumberOfModules { get; set; }

        public int TotalNumberOfIntelligentBaseDevices { get; set; }

        public float TotalIsolatorResistance { get; set; }

        public float MaxAdditionalLoopResistance { get; set; }

        /// <summary>
        ///  device Quiescent Current in mA
        /// </summary>
        public float DeviceQuiescentCurrent { get; set; }

        public float DetectorQuiescentCurrent { get; set; }

        public float DeviceModuleQuiescentCurrent { get; set; }

        public float IntelligentBaseAlarmCurrent { get; set; }

        public float IntelligentBaseQuiscentCurrent { get; set; }

        public float DeviceAlarmCurrent { get; set; }

        public float DetectorAlarmCurrent { get; set; }

        public float DeviceModuleAlarmCurrent { get; set; }
        public float DeviceLedCurrent { get; set; }

        public float LoopAverageAlarmCurrent { get; set; }

        public float DetectorAverageAlarmCurrent { get; set; }

        public float ModuleAverageAlarmCurrent { get; set; }

        public float LoopPeakAlarmCurrent { get; set; }

        public float DetectorPeakAlarmCurrent { get; set; }

        public float ModulePeakAlarmCurrent { get; set; }

        public float CurrentPowerUsagePercentage { get; set; }

        public float AlarmCurrentUsagePercentage { get; set; }

        public float StandByCurrentUsagePercentage { get; set; }

        public float DetectorCurrentPowerUsagePercentage { get; set; }

        public float LoopToSystemLoadPercentage { get; set; }

        public float ModuleCurrentPowerUsagePercentage { get; set; }

        public float IntelligentBasePowerUsagePercentage { get; set; }

        public float LoopParameterUsagePercentage { get; set; }

        public float MaxCommsDistanceToLoadForSpurWire { get; set; }

        public float MaxPowerDistanceToLoadForSpurWire { get; set; }

        public float CalculatedLoopImpedanceForGivenLoop { get; set; }

        public float MaxCableLengthForGivenLoopNoFaults { get; set; }

        /// <summary>
        /// Field added to keep track of the input parameters used to calculate a particular result. This
        /// is so that these values can be shown in PDF printouts.
        /// </summary>
        public LoopCalculationConfig InputConfigurationUsed { get; set; }

        /// <summary>
        /// Validation details property added to save validation details only
        /// </summary>
        public ValidationDetails ValidationStatus { get; set; }

        /// <summary>
        /// Property added to save list of validation data
        /// </summary>
        public List<ValidationDetails> ValidationList { get; set; }

        public string ValidationMessage { get; set; }

        #region Battery Tool Extensions
        /// <summary>
        /// Field added the loop load current from detectors
        /// </summary>
        public float LoopDetectorLoadCurrent { get; set; }

        /// <summary>
        /// Field added the loop load current from modules
        /// </summary>
        public float LoopModuleLoadCurrent { get; set; }

        /// <summary>
        /// Field added the loop load current from intelligent bases
        /// </summary>
        public float LoopIntelligentBaseLoadCurrent { get; set; }

        /// <summary>
        /// The setter is internal, so only code in the same assembly can assign this value.
        /// </summary>
        public float MaxLoopResistanceForAlarmLoad { get; internal set; }
                
        /// <summary>
        /// Field added to store max loop alarm current
        /// </summary>
        public float MaxLoopAlarmCurrent { get; set; }

        /// <summary>
        /// Field added to store max loop quiscent current
        /// </summary>
        public float MaxLoopQuiscentCurrent { get; set; }

        /// <summary>
        /// The setter is internal; this flag makes SetValidationStatus use the 40% warning
        /// threshold instead of 80%, and makes SetValidationStatusList add the sounder entry.
        /// </summary>
        public bool IsAnyAVDevicePresent { get; internal set; }

        #endregion

        #region EstimationTool
        public string CableType { get; set; }

        public int QuantityOfIsolators { get; set; }

        public int QuantityOfRemoteLEDs { get; set; }

        public float MaxLoopCurrent { get; set; }

        public float LoopDutyFactor { get; set; }

        public float LoopParametersUsage { get; set; }
        public int NoOfIsolators { get; set; }

        #endregion
        #region General Methods
        /// <summary>
        /// Replaces ValidationStatus with one Loop verdict. The verdict is Fail above the
        /// configured limit, Warn above the threshold, and Pass otherwise. For example, with a 400
        /// mA limit and no AV device the threshold is 320, so a 350 mA peak gives a Warn with the
        /// 80% message. With an AV device the threshold is 160, so a 200 mA peak gives a Warn with
        /// the sounder message. A 450 mA peak fails in both cases.
        /// </summary>
        public void SetValidationStatus()
        {
            ValidationStatus = new ValidationDetails();
            // If the limit is zero, a positive peak fails, while a zero peak passes with a NaN
            // percentage, because 0/0 is NaN in float division.
            float maxLoopCurrentAllowed = InputConfigurationUsed.MaxLoopCurrent;
            // Multiplied by 100 so this is a percentage: 150 mA peak on a 400 mA limit gives 37.5 here,
            // as SetValidationStatusList reports for the same values.
            double loopPeakAlarmCurrentPercentageUsed = Math.Round((double)(LoopPeakAlarmCurrent / maxLoopCurrentAllowed * 100), 2);
            // The threshold is 40% of the limit when an AV device is present and 80% otherwise.
            double maxLoopCurrentValue =  IsAnyAVDevicePresent? 0.4 * maxLoopCurrentAllowed : 0.8 * maxLoopCurrentAllowed;

            // The limit is checked first because it is always at least as high as the threshold;
            // checking the threshold first would turn a Fail into a Warn.
            if (LoopPeakAlarmCurrent > maxLoopCurrentAllowed)
            {
                ValidationStatus.Component = "Loop";
                ValidationStatus.Status = CalculatorValidationStatus.Fail;
                ValidationStatus.Message = Localizer["loop-message-beyond", InputConfigurationUsed.LoopLabel, Math.Round(maxLoopCurrentAllowed, 2)].Value;
            }
            else if (LoopPeakAlarmCurrent > maxLoopCurrentValue)
            {
                ValidationStatus.Component = "Loop";
                ValidationStatus.Status = CalculatorValidationStatus.Warn;
                // Inside the warning band, the AV case reports the maximum cable length for the
                // loop with no faults, rounded to 2 places, instead of the loop label and the
                // limit.
                if (IsAnyAVDevicePresent)
                {
                    ValidationStatus.Message = Localizer["loop-message-sounders", Math.Round(MaxCableLengthForGivenLoopNoFaults, 2)].Value;
                }
                else
                {
                    ValidationStatus.Message = Localizer["loop-message-80", InputConfigurationUsed.LoopLabel, Math.Round(maxLoopCurrentAllowed, 2)].Value;
                }
            }
            else
            {
                ValidationStatus.Component = "Loop";
                ValidationStatus.Status = CalculatorValidationStatus.Pass;
                // Only the Pass message carries the percentage of the limit that is used.
                ValidationStatus.Message = Localizer["loop-message-alright", InputConfigurationUsed.LoopLabel, loopPeakAlarmCurrentPercentageUsed].Value;
            }

            // This copies the message so callers can read it without going through
            // ValidationStatus.
            ValidationMessage = ValidationStatus.Message;
        }

        /// <summary>
        /// Rebuilds ValidationList with one or two entries. The loop entry is always added, and its
        /// Warn band here is fixed at 80% whether or not an AV device is present. When an AV device
        /// is present and the peak is above 40% of the limit, a second sounder Warn is added. For
        /// example, with a 400 mA limit, an AV device and a 200 mA peak, the list holds a loop Pass
        /// (200 ≤ 320) and a sounder Warn (200 &gt; 160). A 450 mA peak gives a Fail followed by
        /// the sounder Warn.
        /// </summary>
        public void SetValidationStatusList()
        {
            // Each call creates a new list, so entries from earlier calls are dropped.
            ValidationList = new List<ValidationDetails>();
            ValidationDetails loopValidationDetails = null;
            ValidationDetails sounderValidationDetails = null;
            float maxLoopCurrentAllowed = InputConfigurationUsed.MaxLoopCurrent;
            double loopPeakAlarmCurrentPercentageUsed = Math.Round((double)(LoopPeakAlarmCurrent / maxLoopCurrentAllowed * 100), 2);
            double maxLoopCurrentValue = 0.8 * maxLoopCurrentAllowed;

            // The limit is tested before the 80% threshold, so a value over the limit is reported
            // as Fail and not as Warn.
            if (LoopPeakAlarmCurrent > maxLoopCurrentAllowed)
            {
                loopValidationDetails = new ValidationDetails();
                loopValidationDetails.Component = "Loop";
                loopValidationDetails.Status = CalculatorValidationStatus.Fail;
                loopValidationDetails.Message = Localizer["loop-message-beyond", InputConfigurationUsed.LoopLabel, Math.Round(maxLoopCurrentAllowed, 2)].Value;
                ValidationList.Add(loopValidationDetails);
            }
            else if (LoopPeakAlarmCurrent > maxLoopCurrentValue)
            {
                loopValidationDetails = new ValidationDetails();
                loopValidationDetails.Component = "Loop";
                loopValidationDetails.Status = CalculatorValidationStatus.Warn;
                loopValidationDetails.Message = Localizer["loop-message-80", InputConfigurationUsed.LoopLabel, Math.Round(maxLoopCurrentAllowed, 2)].Value;
                ValidationList.Add(loopValidationDetails);
            }
            else
            {
                loopValidationDetails = new ValidationDetails();
                loopValidationDetails.Component = "Loop";
                loopValidationDetails.Status = CalculatorValidationStatus.Pass;
                loopValidationDetails.Message = Localizer["loop-message-alright", InputConfigurationUsed.LoopLabel, loopPeakAlarmCurrentPercentageUsed].Value;
                ValidationList.Add(loopValidationDetails);
            }

            // The sounder check is separate from the loop verdict, so it can be added after any of
            // the Pass, Warn or Fail entries.
            if (IsAnyAVDevicePresent)
            {
                // 40% of the limit; with a 400 mA limit this is 160 mA.
                double maxVADeviceLoopCurrentValue = 0.4 * maxLoopCurrentAllowed;
                if (LoopPeakAlarmCurrent > maxVADeviceLoopCurrentValue)
                {
                    sounderValidationDetails = new ValidationDetails();
                    // The sounder entry also uses the component name "Loop", so callers can tell
                    // the two entries apart only by status, message or position in the list.
                    sounderValidationDetails.Component = "Loop";
                    sounderValidationDetails.Status = CalculatorValidationStatus.Warn;
                    sounderValidationDetails.Message = Localizer["loop-message-sounders", Math.Round(MaxCableLengthForGivenLoopNoFaults, 2)].Value;
                    ValidationList.Add(sounderValidationDetails);
                }
            }
        } 
        #endregion
    }

}
