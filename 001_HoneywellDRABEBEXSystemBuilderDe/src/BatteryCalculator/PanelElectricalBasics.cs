/*
 * Holds the electrical limits of one panel variant and derives three loop-resistance limits from
 * them at construction. The JSON constructor copies each argument into its property and then calls
 * InitializeDerivedValues. That method rejects a zero detection current threshold or supply duty
 * factor, then computes the available drive voltage, the maximum total resistance and the cable
 * resistance upper limit. Changing an input property later does not refresh the derived values
 * until InitializeDerivedValues is called again.
 */
using System;
using System.Text.Json.Serialization;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    public class PanelElectricalBasics
    {
        /// <summary>
        /// Internal, so only this assembly can read it; it stays false if InitializeDerivedValues
        /// throws.
        /// </summary>
        internal bool InitializationDone = false;

        #region Constructors
        /// <summary>
        /// The derived values are computed last, so an invalid threshold or duty factor makes
        /// construction itself throw an ArgumentException.
        /// </summary>
        [JsonConstructor] // Need for loading this class from json config
        public PanelElectricalBasics(string panelVariant,
            float panelVoltageComms, float panelVoltagePower,
            float panelDeviceSaturationVoltage,
            float panelDriverImpedance, float panelDetectionResistance, float panelDetectionCurrentThreshold,
            float panelSupplyDutyFactor, float panelMaxLoopCurrent,
            float maxResistanceForAlarmLoadRpow,
            float maxResistanceForAlarmLoadRpowOpal,
            float maxResistanceForAlarmLoadRpowClip,
            int[] panelLoopNumberOptions,
            int[] panelSlotLayoutOptions,
            int[] panelNormalOperationBackupHoursOptions,
            int[] panelAlarmOperationBackupMinutesOptions
            )
        {
            PanelVariant = panelVariant;
            VoltageComms = panelVoltageComms;
            VoltagePower = panelVoltagePower;
            DeviceSaturationVoltage = panelDeviceSaturationVoltage;
            DriverImpedance = panelDriverImpedance;
            DetectionResistance = panelDetectionResistance;
            DetectionCurrentThreshold = panelDetectionCurrentThreshold;
            SupplyDutyFactor = panelSupplyDutyFactor;
            MaxLoopCurrent = panelMaxLoopCurrent;

            LoopNumberOptions = panelLoopNumberOptions;
            SlotLayoutOptions = panelSlotLayoutOptions;
            NormalOperationBackupHoursOptions = panelNormalOperationBackupHoursOptions;
            AlarmOperationBackupMinutesOptions = panelAlarmOperationBackupMinutesOptions;

            MaxResistanceForAlarmLoadRpow = maxResistanceForAlarmLoadRpow;
            MaxResistanceForAlarmLoadRpowOpal = maxResistanceForAlarmLoadRpowOpal;
            MaxResistanceForAlarmLoadRpowClip = maxResistanceForAlarmLoadRpowClip;
            // Must stay after the assignments above, because it reads VoltageComms,
            // DeviceSaturationVoltage, DetectionCurrentThreshold, DriverImpedance,
            // DetectionResistance and SupplyDutyFactor.
            InitializeDerivedValues();
        }

        #endregion Constructors

        #region Properties
        public string PanelVariant { get; set; }

        // DC drive current optimization
        public float VoltageComms { get; set; }

        // Minimum over the day
        public float VoltagePower { get; set; }

        public float DeviceSaturationVoltage { get; set; }

        // Communication Driver impedance
        public float DriverImpedance { get; set; }

        // Current detection resistance
        public float DetectionResistance { get; set; }

        // Minimum current
        public float DetectionCurrentThreshold { get; set; }

        // Considering the impact of the supply switching
        public float SupplyDutyFactor { get; set; }

        public float MaxLoopCurrent { get; set; }

        /// <summary>
        /// The three derived values have protected setters, so outside code other than subclasses
        /// gets them only through InitializeDerivedValues.
        /// </summary>
        public float AvailableDriveVoltage { get; protected set; }

        public float MaxTotalResistance { get; protected set; }

        public float CableResistanceUpperLimit { get; protected set; }

        public int[] LoopNumberOptions { get; set; }
        public int[] SlotLayoutOptions { get; set; }
        public int[] NormalOperationBackupHoursOptions { get; set; }
        public int[] AlarmOperationBackupMinutesOptions { get; set; }


        // Global limits of the loop considering all possible scenarios
        public float MaxResistanceForAlarmLoadRpow { get; set; }

        public float MaxResistanceForAlarmLoadRpowOpal { get; set; }
        public float MaxResistanceForAlarmLoadRpowClip { get; set; }

        #endregion Properties

        #region VerifyLoopResistance
        public void InitializeDerivedValues()
        {
            // Exact float equality means only zero is rejected; any other value, including a
            // negative or very small one, passes.
            if (DetectionCurrentThreshold.Equals(0.0f))
            {
                throw new ArgumentException("Detection Current Threshold cannot be 0, we need it to initialize the max. total resistance!");
            }

            // None of the three formulas below reads the duty factor, yet a zero value still stops
            // initialization.
            if (SupplyDutyFactor.Equals(0.0f))
            {
                throw new ArgumentException("Supply Duty Factor cannot be 0, we need it for loop load calculations");
            }

            // Float arithmetic here does not throw, so the catch only rewraps an unexpected error
            // as an ArgumentException with the original message appended.
            try
            {
                // Example: VoltageComms 24 and DeviceSaturationVoltage 2 give 22 V; dividing by a
                // threshold of 0.01 gives 2200 total; subtracting DriverImpedance 10 and
                // DetectionResistance 5 leaves a cable limit of 2185.
                AvailableDriveVoltage = VoltageComms - DeviceSaturationVoltage;
                MaxTotalResistance = AvailableDriveVoltage / DetectionCurrentThreshold; // Det1 -(setting limit point with supply duty factor)
                CableResistanceUpperLimit = MaxTotalResistance - (DriverImpedance + DetectionResistance);
                InitializationDone = true;
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Could not initialize derived values " + Environment.NewLine + "(available drive voltage, max. total resistance, max. cable resistance)" + Environment.NewLine + ex.Message);
            }
        }
        #endregion
    }
}
