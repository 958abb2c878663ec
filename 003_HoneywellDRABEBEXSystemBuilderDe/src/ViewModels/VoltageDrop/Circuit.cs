/*
 * Summarizes one circuit's identifier, name, device count, current drawn and voltage at its last
 * device.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDrop;
using Newtonsoft.Json;


namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDrop
{
    public class Circuit
    {
        /// <summary>
        /// Json.NET reads and writes these exact names, capitalized Id beside camelCase others, so
        /// renaming a property leaves its serialized name unchanged.
        /// </summary>
        [JsonProperty("Id")]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("totalDevices")]
        public int TotalDevices { get; set; }

        [JsonProperty("circuitCurrentDrawn")]
        public float CircuitCurrentDrawn { get; set; }

        [JsonProperty("voltageAtLastDevice")]
        public float VoltageAtLastDevice { get; set; }


    }
}
