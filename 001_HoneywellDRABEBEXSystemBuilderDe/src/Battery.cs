/*
 * Describes one battery entry with JSON names and display labels. Voltage and size are kept as
 * strings, so their numeric form is not checked here.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    public class Battery
    {
        [JsonProperty("Id")]
        public int Id { get; set; }

        [DisplayName("Battery Name"), JsonProperty("Name"), Required(ErrorMessage = "Battery Name required.")]
        public string BatteryName { get; set; }

        [DisplayName("Voltage (in V)"), JsonProperty("Voltage")]
        public string Voltage { get; set; }

        [DisplayName("Battery Size (in Ah)"), JsonProperty("Battery Size")]
        public string BatterySize { get; set; }
    }
}
