using System;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    /// <summary>
    /// Electrical data for a panel module. Modules and Quantity are strings, so callers parse them.
    /// </summary>
    public class PanelModuleElectricalData
    {
        /// <summary>
        /// E3Cstegory of the HardShip
        /// </summary>
        public string HardwareType { get; set; }
        /// <summary>
        /// Device Type of the respective module under HardShip
        /// </summary>
        public string DeviceType { get; set; }

        public int Id { get; set; }
        /// <summary>
        /// Number of Zones supported by module
        /// </summary>
        public string Modules { get; set; }

        /// <summary>
        /// Device Quiescent Current
        /// </summary>
        public float Quiescent { get; set; }

        /// <summary>
        /// Device Alarms Current
        /// </summary>
        public float Alarms { get; set; }

        public string Quantity { get; set; }
        /// <summary>
        /// Marks modules the user can configure.
        /// </summary>
        public bool IsConfigurable { get; set; }

        public string ModuleType { get; set; }

        public string Type { get; set; }
    }
}
