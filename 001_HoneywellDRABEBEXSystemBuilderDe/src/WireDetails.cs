/*
 * Lists the choices for wire gauge, class, gauge type and type as arrays of KeyValData id and
 * value pairs under JSON names. The gauge key is spelled Wire Guage.
 */
using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    public class WireDetails
    {
        [JsonProperty(PropertyName = "Wire Guage")]
        public KeyValData[] WireGuage { get; set; }

        [JsonProperty(PropertyName = "Wire Class")]
        public KeyValData[] WireClass { get; set; }

        [JsonProperty(PropertyName = "Wire Gauge Type")]
        public KeyValData[] WireGaugeType { get; set; }

        [JsonProperty(PropertyName = "Wire Type")]
        public KeyValData[] WireType { get; set; }
    }
}
