namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VADSelectionCalculator
{
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VADSelectionCalculator;
    using System.Collections.Generic;

    /// <summary>
    /// VAD Selection Calculation Config
    /// </summary>
    public class VADSelectionCalculationConfig : CalculationConfig
    {
        /// <summary>
        /// Gets or sets the device information list.
        /// </summary>
        /// <value>
        /// The device information list.
        /// </value>
        public List<DeviceInfo> DeviceInfoList { get; set; }

        /// <summary>
        /// Gets or sets the space dimension.
        /// </summary>
        /// <value>
        /// The space dimension.
        /// </value>
        public Dimension SpaceDimension { get; set; }

        /// <summary>
        /// Gets or sets the type of the system.
        /// </summary>
        /// <value>
        /// The type of the system.
        /// </value>
        public SystemType SystemType { get; set; }

        /// <summary>
        /// Gets or sets the color of the flash.
        /// </summary>
        /// <value>
        /// The color of the flash.
        /// </value>
        public FlashColor FlashColor { get; set; }

        /// <summary>
        /// Gets or sets the type of the mounting.
        /// </summary>
        /// <value>
        /// The type of the mounting.
        /// </value>
        public MountingType MountingType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is ambient light.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is ambient light; otherwise, <c>false</c>.
        /// </value>
        public bool IsAmbientLight { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is direct light.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is direct light; otherwise, <c>false</c>.
        /// </value>
        public bool IsDirectLight { get; set; }

        /// <summary>
        /// Gets or sets the intensity.
        /// </summary>
        /// <value>
        /// The intensity.
        /// </value>
        public int Intensity { get; set; }
    }
}
