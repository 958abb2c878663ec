namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VADSelectionCalculator
{
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VADSelectionCalculator;

    /// <summary>
    /// VAD Device Result
    /// </summary>
    public class VADDeviceResult
    {
        /// <summary>
        /// Gets or sets the device identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets the name of the device.
        /// </summary>
        /// <value>
        /// The name of the device.
        /// </value>
        public string DeviceName { get; set; }

        /// <summary>
        /// Gets or sets the device description.
        /// </summary>
        /// <value>
        /// The device description.
        /// </value>
        public string DeviceDescription { get; set; }

        /// <summary>
        /// Gets or sets the device count.
        /// </summary>
        /// <value>
        /// The device count.
        /// </value>
        public int DeviceCount { get; set; }

        /// <summary>
        /// Gets or sets the flash color.
        /// </summary>
        /// <value>
        /// The flash color.
        /// </value>
        public FlashColor flashColor { get; set; }

        /// <summary>
        /// Gets or sets the type of the mounting.
        /// </summary>
        /// <value>
        /// The type of the mounting.
        /// </value>
        public MountingType mountingType { get; set; }

        /// <summary>
        /// Gets or sets the maximum height.
        /// </summary>
        /// <value>
        /// The maximum height.
        /// </value>
        public float MaxHeight { get; set; }

        /// <summary>
        /// Gets or sets the image URL.
        /// </summary>
        /// <value>
        /// The image URL.
        /// </value>
        public string ImageUrl { get; set; }

        /// <summary>
        /// Gets or sets the data sheet URL.
        /// </summary>
        /// <value>
        /// The data sheet URL.
        /// </value>
        public string DataSheetUrl { get; set; }

        /// <summary>
        /// Gets or sets the install sheet URL.
        /// </summary>
        /// <value>
        /// The install sheet URL.
        /// </value>
        public string InstallSheetUrl { get; set; }

        /// <summary>
        /// Gets or sets the light coverage details.
        /// </summary>
        /// <value>
        /// The light coverage details.
        /// </value>
        public string LightCoverageDetails { get; set; }

        /// <summary>
        /// Gets or sets whether or not to enable Alert.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [enable alert]; otherwise, <c>false</c>.
        /// </value>
        public bool EnableAlert { get; set; }

        /// <summary>
        /// Gets or sets the sku.
        /// </summary>
        /// <value>
        /// The sku.
        /// </value>
        public string SKU { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public SystemType Type { get; set; }
    }
}
