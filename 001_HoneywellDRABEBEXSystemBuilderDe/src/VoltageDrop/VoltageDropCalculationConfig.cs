using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDrop
{
    /// <summary>
    /// Overall Config of Voltage Drop
    /// </summary>
    [XmlType("VoltageDropOverallCalculationConfig")]
    public class VoltageDropCalculationConfig : CalculationConfig
    {
        /// <summary>
        /// BrandId
        /// </summary>
        public int BrandId { get; set; }

        /// <summary>
        /// SerialNo
        /// </summary>
        public string SerialNo { get; set; }

        /// <summary>
        /// Power Source Name
        /// </summary>
        public string PowerSourceName { get; set; }

        /// <summary>
        /// Power Source Details
        /// </summary>
        public PowerSupplyDetails PowerSupplyDetails { get; set; }

        public float PowerSourceCurrentDrawn { get; set; }

        /// <summary>
        /// These values are parsed to float here, while PowerSource stores them as strings.
        /// </summary>
        [DisplayName("Nominal Voltage"), JsonProperty("Nominal Voltage"), Required]
        public float NominalVoltage { get; set; }

        [DisplayName("Minimum Device Voltage(Volts)"), JsonProperty("Minimum Device Voltage"), Required]
        public float MinimumDeviceVoltage { get; set; }

        /// <summary>
        /// List of circuit attached with the power supply
        /// </summary>
        public NacCircuitConfig[] CircuitsConfig { get; set; }

        /// <summary>
        /// Wire Gauge Size
        /// </summary>
        public KeyValData WireGaugeSize { get; set; }

        /// <summary>
        /// Gauge Type
        /// </summary>
        public KeyValData WireGaugeType { get; set; }

        /// <summary>
        /// Type of wire
        /// </summary>
        public KeyValData WireType { get; set; }

        /// <summary>
        /// Class of wire
        /// </summary>
        public KeyValData WireClass { get; set; }

        /// <summary>
        /// Measurement Type METRIC or IMPERIAL
        /// </summary>
        public string measurement { get; set; }
    }
}
