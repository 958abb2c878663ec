using System.Xml.Serialization;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDrop
{
    /// <summary>
    /// Nac Circuit Config
    /// </summary>
    [XmlType("CircuitConfig")]
    public class NacCircuitConfig
    {
        /// <summary>
        /// Unique Id for the circuit
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Circuit Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Max Current Drawn by the circuit
        /// </summary>
        public float CircuitMaxCurrent { get; set; }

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
        public string WireClass { get; set; }

        /// <summary>
        /// Current Drawn by the circuit
        /// </summary>
        public float CircuitCurrentDrawn { get; set; }

        /// <summary>
        /// Voltage Drop readings
        /// </summary>
        public double VoltageDrop { get; set; }

        /// <summary>
        /// Max Voltage Drop readings
        /// </summary>
        public double MaxVoltageDrop { get; set; }

        /// <summary>
        /// Device postioned in circuit
        /// </summary>
        public VoltageDropDeviceSettings[] Devices { get; set; }
        /// <summary>
        /// The property shares its name with its enum type, voltCalcType.
        /// </summary>
        public voltCalcType voltCalcType { get; set; }
        /// <summary>
        /// The inrush current the circuit sees.
        /// </summary>
        public double RushCurrent { get; set; }
    }
}
