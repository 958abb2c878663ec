namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator
{
    /// <summary>
    /// Model to hold inout to proceed the calculation, it holds the user inputs
    /// </summary>
    public class DeviceCalculationConfig
    {
        /// <summary>
        /// Device Id
        /// </summary>
        public int DeviceId { get; set; }

        /// <summary>
        /// Name of the device
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// Description of the device
        /// </summary>
        public string DeviceDescription { get; set; }

        /// <summary>
        /// Quantity of the device added by the user
        /// </summary>
        public int DeviceQuantity { get; set; }

        /// <summary>
        /// In-power(mA) of the device/ConType1 Energy
        /// </summary>
        public double FirstDeviceCapacity { get; set; }

        /// <summary>
        /// Standby-power(mA)/ConType2 Energy
        /// </summary>
        public double SecondDeviceCapacity { get; set; }

        /// <summary>
        /// Bandwidth(mA) of the device/ConType3 Energy
        /// </summary>
        public double ThirdDeviceCapacity { get; set; }

        /// <summary>
        /// Max quantity of the device
        /// </summary>
        public int MaxValue { get; set; }

        /// <summary>
        /// Check if the device is a module
        /// </summary>
        public bool IsDeviceModule { get; set; }
    }
}
