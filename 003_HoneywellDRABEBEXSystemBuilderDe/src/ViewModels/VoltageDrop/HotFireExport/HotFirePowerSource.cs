using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDrop.HotFireExport
{
    /// <summary>
    /// Hot Fire Power Source
    /// </summary>
    public class HotFirePowerSource
    {
        /// <summary>
        /// PowerSource Name
        /// </summary>
        [DisplayName("Power Source Name (Unique)")]
        public string PowerSourceName { get; set; }

        /// <summary>
        /// ModelNo
        /// </summary>
        [DisplayName("Model Number")]
        public string ModelNumber { get; set; }


        /// <summary>
        /// Brand Name
        /// </summary>
        [DisplayName("Brand")]
        public string Brand { get; set; }

        /// <summary>
        /// Class
        /// </summary>
        [DisplayName("Class")]
        public string WireClass { get; set; }

        /// <summary>
        /// Voltage
        /// </summary>
        [DisplayName("Volts")]
        public string Nominalvoltage { get; set; }

        /// <summary>
        /// Power Type (Conventional or Addressable)
        /// </summary>
        [DisplayName("Power")]
        public string Powertype { get; set; }

        /// <summary>
        /// Circuit details
        /// </summary>
        public List<CircuitData> Circuits { get; set; }
    }
}
