/*
 * Wraps the list of battery size records read from JSON under the BatterySizes key.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    public class BatteryDetails
    {
        [JsonProperty("BatterySizes")]
        public List<BatterySizes> BatterySizes { get; set; }
    }
}
