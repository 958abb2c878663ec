using Newtonsoft.Json;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBCalculator
{
    /// <summary>
    /// List of amplifier entities
    /// </summary>
    public class DBCalculatorData: BaseCalculator
    {
        /// <summary>
        /// List of Amplifier entities
        /// </summary>
        [JsonProperty("Amplifiers")]
        public List<Amplifier> Amplifiers { get; set; }
    }
}
