/*
 * Adds a list of PowerSource entries, read from JSON under the name Power Supply, to the brand and
 * calculator fields from BaseCalculator.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDropCalculator
{
    public class VoltageDropCalculatorData : BaseCalculator
    {
        [JsonProperty("Power Supply")]
        public List<PowerSource> PowerSupply { get; set; }
    }
}
