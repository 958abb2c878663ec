using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using System.Xml.Serialization;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBLoss
{
    /// <summary>
    /// Model to hold input to proceed the calculation, it holds the user inputs
    /// </summary>
    [XmlType("dBLossOverallCalculationConfig")]
    public class dBLossCalculationConfig: CalculationConfig
    {
        /// <summary>
        /// Brand Id
        /// </summary>
        public int BrandId { get; set; }

        /// <summary>
        /// Panel Serial number
        /// </summary>
        public string SerialNo { get; set; }

        /// <summary>
        /// Amplifier name
        /// </summary>
        public string AmplifierName { get; set; }

        /// <summary>
        /// Amplifier details
        /// </summary>
        public AmplifierDetails AmplifierDetails { get; set; }

        /// <summary>
        /// System voltage
        /// </summary>
        public float SystemVoltage { get; set; }

        /// <summary>
        /// System wattage
        /// </summary>
        public float SystemWattage { get; set; }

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
        public KeyValData WireClass { get; set; }

        /// <summary>
        /// Amplifier wattage
        /// </summary>
        public double AmplifierWatts { get; set; }

        /// <summary>
        /// Maximum db loos
        /// </summary>
        public float MaxdBLoss { get; set; }

        /// <summary>
        /// Circuit configurations
        /// </summary>
        public SpeakerCircuitConfig[] CircuitsConfig { get; set; }

        /// <summary>
        /// Unit of measure
        /// </summary>
        public string measurement { get; set; }        
    }
}
