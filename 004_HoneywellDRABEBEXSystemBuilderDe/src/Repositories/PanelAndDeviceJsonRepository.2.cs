namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories
{
    /// <summary>
    /// The json data structure.
    /// </summary>
    internal class JsonDataStructure
    {
        /// <summary>
        /// The panels data set.
        /// </summary>
        public Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator.PanelElectricalBasics[] Panels;

        /// <summary>
        /// The devices data set.
        /// </summary>
        public Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator.LoopDeviceElectricalData[] Devices;

        /// <summary>
        /// The cables data set.
        /// </summary>
        public Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator.CableType[] Cables;

        /// <summary>
        /// The batteries data set.
        /// </summary>
        public Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator.BatteryType[] Batteries;

        /// <summary>
        /// The panel modules data set.
        /// </summary>
        public Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator.PanelModuleElectricalData[] PanelModules;

        /// <summary>
        /// The validation settings.
        /// </summary>
        public ValidationSettings ValidationSettings;

        /// <summary>
        /// The default config settings.
        /// </summary>
        public DefaultConfigSettings DefaultConfigSettings;
    }

    /// <summary>
    /// The validation settings.
    /// </summary>
    public class ValidationSettings
    {
        /// <summary>
        /// Gets or sets the min number of CPU modules.
        /// </summary>
        public int MinNumberOfCpuModules { get; set; }

        /// <summary>
        /// Gets or sets the max number of CPU modules.
        /// </summary>
        public int MaxNumberOfCpuModules { get; set; }

        /// <summary>
        /// Gets or sets the CPU module identifier.
        /// </summary>
        public string CpuModuleIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the HMI identifier.
        /// </summary>
        public string HmiIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the 6-slot back plane identifier.
        /// </summary>
        public string SixSlotBackPlaneIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the 2-slot back plane identifier.
        /// </summary>
        public string TwoSlotBackPlaneIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the loop module identifier.
        /// </summary>
        public string LoopModuleIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the device minimum voltage.
        /// </summary>
        public float DeviceMinVoltage { get; set; }

        /// <summary>
        /// Gets or sets the single LED current.
        /// </summary>
        public float SingleLedCurrent { get; set; }

        /// <summary>
        /// Gets or sets the OPAL protocol loop duty factor.
        /// </summary>
        public float OpalProtocolLoopDutyFactor { get; set; }

        /// <summary>
        /// Gets or sets the Clip protocol loop duty factor.
        /// </summary>
        public float ClipProtocolLoopDutyFactor { get; set; }

        /// <summary>
        /// Gets or sets the maximum panel module current available.
        /// </summary>
        public float MaxPanelModulesCurrentAvailable { get; set; }

        /// <summary>
        /// Gets or sets the number of concurrent LEDs.
        /// </summary>
        public int NumberOfConcurrentLeds { get; set; }

        /// <summary>
        /// Gets or sets the min number of chargers.
        /// </summary>
        public int MinNumberOfChargers { get; set; }

        /// <summary>
        /// Gets or sets the max number of chargers.
        /// </summary>
        public int MaxNumberOfChargers { get; set; }

        /// <summary>
        /// Gets or sets the charger module identifier.
        /// </summary>
        public string ChargerModuleIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the max number of devices on single loop.
        /// </summary>
        public int MaxNumberOfDevicesOnSingleLoop { get; set; }

        /// <summary>
        /// Gets or sets the padding factor for capacity.
        /// </summary>
        public float PaddingFactorForCapacity { get; set; }

        /// <summary>
        /// Gets or sets the assumed eta for external power outlets.
        /// </summary>
        public float EtaAssumedForExternalPowerOutlets { get; set; }

        /// <summary>
        /// Gets or sets the voltage assumed for loop power calculation.
        /// </summary>
        public float VoltageAssumedForLoopPowerCalc { get; set; }

        /// <summary>
        /// Gets or sets the maximum capacity per charger.
        /// </summary>
        public float MaxCapacityPerCharger { get; set; }

        /// <summary>
        /// Gets or sets the isolator current.
        /// </summary>
        public float IsolatorCurrent { get; set; }

        /// <summary>
        /// Gets or sets the isolator resistance.
        /// </summary>
        public float IsolatorResistance { get; set; }
    }

    /// <summary>
    /// The default config settings.
    /// </summary>
    public class DefaultConfigSettings
    {
        /// <summary>
        /// Gets or sets the default cable length.
        /// </summary>
        public float CableLength { get; set; }

        /// <summary>
        /// Gets or sets the default cable type.
        /// </summary>
        public string CableType { get; set; }
    }
}
