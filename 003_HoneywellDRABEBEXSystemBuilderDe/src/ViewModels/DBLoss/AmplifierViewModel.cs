using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.DBLoss
{
    /// <summary>
    /// Amplifier view model
    /// </summary>
    public class AmplifierViewModel
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [JsonProperty("Id")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the amplifier.
        /// </summary>
        /// <value>
        /// The name of the amplifier.
        /// </value>
        [JsonProperty("Amplifier Name")]
        public string AmplifierName { get; set; }

        /// <summary>
        /// Gets or sets the amplifier model.
        /// </summary>
        /// <value>
        /// The amplifier model.
        /// </value>
        [JsonProperty("Amplifier Model")]
        public KeyValData AmplifierModel { get; set; }

        /// <summary>
        /// Gets or sets the no of circuits.
        /// </summary>
        /// <value>
        /// The no of circuits.
        /// </value>
        [JsonProperty("No of circuits")]
        public int NoOfCircuits { get; set; }

        /// <summary>
        /// Gets or sets the wire class.
        /// </summary>
        /// <value>
        /// The wire class.
        /// </value>
        [JsonProperty("Wire Class")]
        public int WireClass { get; set; }

        /// <summary>
        /// Gets or sets the system voltage.
        /// </summary>
        /// <value>
        /// The system voltage.
        /// </value>
        [JsonProperty("System Voltage")]
        public float SystemVoltage { get; set; }

        /// <summary>
        /// Gets or sets the system wattage.
        /// </summary>
        /// <value>
        /// The system wattage.
        /// </value>
        [JsonProperty("System Wattage(in Watts)")]
        public float SystemWattage { get; set; }

        /// <summary>
        /// Gets or sets the circuit wattage.
        /// </summary>
        /// <value>
        /// The circuit wattage.
        /// </value>
        [JsonProperty("Circuit wattage(in Watts)")]
        public float CircuitWattage { get; set; }

        /// <summary>
        /// Gets or sets the maximum dB loss.
        /// </summary>
        /// <value>
        /// The maximum dB loss.
        /// </value>
        [JsonProperty("Maximum dB Loss(in dB)")]
        public float MaximumDbLoss { get; set; }
    }
}
