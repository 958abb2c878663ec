namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator
{
    /// <summary>
    /// Model to hold the device information
    /// </summary>
    public class DeviceInputConfig
    {
        /// <summary>
        /// DeviceId
        /// </summary>
        public int DeviceId { get; set; }

        /// <summary>
        /// Device Name
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// Device Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Device Quantity
        /// </summary>
        public int DeviceQuantity { get; set; }

        /// <summary>
        /// In-Current(mA) of the device/Bandwidth of Sbus device
        /// </summary>
        public double BandWidthUsed { get; set; }

        /// <summary>
        /// Device Max Quanity
        /// </summary>
        public int MaxQuantity { get; set; }
    }
}
