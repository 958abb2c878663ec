using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator
{
    /// <summary>
    /// Sbus device info
    /// </summary>
    public class SbusDeviceConfig
    {
        /// <summary>
        /// Sbus device Id
        /// </summary>
        public int SbusId { get; set; }

        /// <summary>
        /// Sbus device name
        /// </summary>
        public string SbusName { get; set; }

        /// <summary>
        /// List of device
        /// </summary>
        public List<DeviceInputConfig> Devices { get; set; }
    }
}
