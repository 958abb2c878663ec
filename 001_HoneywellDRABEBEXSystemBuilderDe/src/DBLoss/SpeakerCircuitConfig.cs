using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using System.Xml.Serialization;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBLoss
{
    /// <summary>
    /// Modil to hold speaker circuit configuration information
    /// </summary>
    [XmlType("CircuitConfig")]
    public class SpeakerCircuitConfig
    {
        /// <summary>
        /// Circuit Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Circuit name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Circuit consumed wattage
        /// </summary>
        public double ConsumedCircuitWatts { get; set; }

        /// <summary>
        /// Max circuit capacity in watts
        /// </summary>
        public double MaxCircuitWatts { get; set; }

        /// <summary>
        /// Wire Gauge Size
        /// </summary>
        public KeyValData WireGaugeSize { get; set; }

        /// <summary>
        /// Wire Gauge Type
        /// </summary>
        public KeyValData WireGaugeType { get; set; }

        /// <summary>
        /// Wire Type
        /// </summary>
        public KeyValData WireType { get; set; }

        /// <summary>
        /// Wire Class
        /// </summary>
        public string WireClass { get; set; }

        /// <summary>
        /// Circuit DB Loss value
        /// </summary>
        public double dBLoss { get; set; }

        /// <summary>
        /// Device List
        /// </summary>
        public DBLossDeviceSettings[] Devices { get; set; }

        /// <summary>
        /// Calcualtion type
        /// </summary>
        public DBCalcType dBCalcType { get; set; }
    }
}
