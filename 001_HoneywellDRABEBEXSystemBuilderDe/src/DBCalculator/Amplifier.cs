using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBCalculator
{
    /// <summary>
    /// this is used for amplifier form and storing in DB
    /// </summary>
    public class Amplifier
    {
        /// <summary>
        /// Amplifier Id
        /// </summary>
        [JsonProperty("Id")]
        public int Id { get; set; }

        /// <summary>
        /// Name of the amplifier that the user wishes to add
        /// </summary>
        [DisplayName("Amplifier Name")]
        [JsonProperty("Amplifier Name")]
        [Required(ErrorMessage = "Amplifier Name required.")]
        public string AmplifierName { get; set; }

        /// <summary>
        /// Select the amplifier model from the dropdown
        /// </summary>
        [DisplayName("Amplifier Model")]
        [JsonProperty("Amplifier Model")]
        [Required]
        public string AmplifierModel { get; set; }

        /// <summary>
        /// Displays the number of circuits in a specific selected amplifier
        /// </summary>
        [DisplayName("No of circuits")]
        [JsonProperty("No of circuits")]
        [Required]
        public string NoOfCircuits { get; set; }

        /// <summary>
        /// Specify the wire classification
        /// </summary>
        [DisplayName("Wire Class")]
        [JsonProperty("Wire Class")]
        [Required]
        public string WireClass { get; set; }

        /// <summary>
        /// Specify the Voltage of the selected Amplifier in volts
        /// </summary>
        [DisplayName("System Voltage")]
        [JsonProperty("System Voltage")]
        [Required]
        public string SystemVoltage { get; set; }

        /// <summary>
        /// Specify the power of the selected Amplifier in watts
        /// </summary>
        [DisplayName("System Wattage(in Watts)")]
        [JsonProperty("System Wattage(in Watts)")]
        [Required]
        public string SystemWattage { get; set; }

        /// <summary>
        /// Specify the power for each speaker circuit in watts
        /// </summary>
        [DisplayName("Circuit wattage(in Watts)")]
        [JsonProperty("Circuit wattage(in Watts)")]
        [Required]
        public string CircuitWattage { get; set; }

        /// <summary>
        /// Maximum dB loss in dB
        /// </summary>
        [DisplayName("Maximum dB Loss(in dB)")]
        [JsonProperty("Maximum dB Loss(in dB)")]
        [Required]
        public string MaximumdBLoss { get; set; }
    }
}
