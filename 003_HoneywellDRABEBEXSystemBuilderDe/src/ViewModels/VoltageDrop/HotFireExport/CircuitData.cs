using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDrop.HotFireExport
{
    /// <summary>
    /// Circuit Data
    /// </summary>
    public class CircuitData
    {
        /// <summary>
        /// Power Source Name
        /// </summary>
        [DisplayName("Power Source")]
        public string Powersource { get; set; }

        /// <summary>
        /// CircuitName
        /// </summary>
        [DisplayName("Circuit Name (Unique)")]
        public string CircuitName { get; set; }

        /// <summary>
        /// Amps
        /// </summary>
        [DisplayName("Amps")]
        public string Amps { get; set; }

        /// <summary>
        /// Wire
        /// </summary>
        [DisplayName("AWG")]
        public string AWG { get; set; }

        /// <summary>
        /// Length
        /// </summary>
        [DisplayName("Class A Wire Length")]
        public string Length { get; set; }

        /// <summary>
        /// Type
        /// </summary>
        [DisplayName("Type")]
        public string Type { get; set; }

        /// <summary>
        /// Devices List
        /// </summary>
        public List<DevicesData> devices { get; set; }
    }

    /// <summary>
    /// Devices Data
    /// </summary>
    public class DevicesData
    {
        /// <summary>
        /// Power Source
        /// </summary>
        [DisplayName("Power Source")]
        public string Powersource { get; set; }

        /// <summary>
        /// CircuitName
        /// </summary>
        [DisplayName("Circuit Name")]
        public string CircuitName { get; set; }

        /// <summary>
        /// ModelID
        /// </summary>
        [DisplayName("Model ID")]
        public string ModelID { get; set; }

        /// <summary>
        /// Candela
        /// </summary>
        public string Candela { get; set; }

        /// <summary>
        /// Tone
        /// </summary>
        [DisplayName("Tone")]
        public string Tone { get; set; }

        /// <summary>
        /// Volume
        /// </summary>
        [DisplayName("Volume")]
        public string Volume { get; set; }

        /// <summary>
        /// Pattern
        /// </summary>
        [DisplayName("Pattern")]
        public string Pattern { get; set; }

        /// <summary>
        /// Distance
        /// </summary>
        [DisplayName("Distance from previous device")]
        public string Distance { get; set; }

        /// <summary>
        /// Wire
        /// </summary>
        [DisplayName("Wire")]
        public string Wire { get; set; }

        /// <summary>
        /// Quantity
        /// </summary>
        [DisplayName("QTY")]
        public string Quantity { get; set; }

        /// <summary>
        /// Type
        /// </summary>
        [DisplayName("Type")]
        public string type { get; set; }
    }
}
