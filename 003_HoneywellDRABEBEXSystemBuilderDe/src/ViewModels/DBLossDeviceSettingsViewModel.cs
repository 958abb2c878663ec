namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels
{
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
    using System.Collections.Generic;

    /// <summary>
    /// Pairs a device type with the wattage options offered for it. Watts are held as strings, so
    /// callers must parse them before doing arithmetic.
    /// </summary>
    public class DBLossDeviceSettingsViewModel
    {
        /// <summary>
        /// Gets or sets the type of the device.
        /// </summary>
        /// <value>
        /// The type of the device.
        /// </value>
        public DeviceType DeviceType { get; set; }

        /// <summary>
        /// Gets or sets the watts.
        /// </summary>
        /// <value>
        /// The watts.
        /// </value>
        public List<string> Watts { get; set; }
    }
}
