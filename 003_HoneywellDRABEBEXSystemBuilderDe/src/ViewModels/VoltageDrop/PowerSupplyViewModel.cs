using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDrop
{
    /// <summary>
    /// Power Supply View Model.
    /// </summary>
    public class PowerSupplyViewModel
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
        /// Gets or sets the name of the power source.
        /// </summary>
        /// <value>
        /// The name of the power source.
        /// </value>
        [JsonProperty("Power Source Name")]
        public string PowerSourceName { get; set; }

        /// <summary>
        /// Gets or sets the power source model.
        /// </summary>
        /// <value>
        /// The power source model.
        /// </value>
        [JsonProperty("Power Source Model")]
        public KeyValData PowerSourceModel { get; set; }

        /// <summary>
        /// Gets or sets the no of circuits.
        /// </summary>
        /// <value>
        /// The no of circuits.
        /// </value>
        [JsonProperty("No Of Circuits")]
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
        /// Gets or sets the nominal voltage.
        /// </summary>
        /// <value>
        /// The nominal voltage.
        /// </value>
        [JsonProperty("Nominal Voltage")]
        public float NominalVoltage { get; set; }

        /// <summary>
        /// Gets or sets the power source maximum current.
        /// </summary>
        /// <value>
        /// The power source maximum current.
        /// </value>
        [JsonProperty("Power Source Max Current")]
        public float PowerSourceMaxCurrent { get; set; }

        /// <summary>
        /// Gets or sets the circuit current.
        /// </summary>
        /// <value>
        /// The circuit current.
        /// </value>
        [JsonProperty("Circuit Current")]
        public float CircuitCurrent { get; set; }

        /// <summary>
        /// Gets or sets the minimum device voltage.
        /// </summary>
        /// <value>
        /// The minimum device voltage.
        /// </value>
        [JsonProperty("Minimum Device Voltage")]
        public float MinimumDeviceVoltage { get; set; }
        
        /// <summary>
        /// No JsonProperty attribute, so the JSON key is the property name itself: "LED1Cap".
        /// </summary>
        public List<StrobeTypeViewModel> LED1Cap { get; set; }

        /// <summary>
        /// Serialized under the key "Xenon". Each entry maps a strobe option to a candela value.
        /// </summary>
        public List<StrobeTypeViewModel> Xenon { get; set; }


    }
}
