using Newtonsoft.Json;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator
{
    /// <summary>
    /// Model for storing All the Device details SBUS Tool
    /// </summary>
    public class SbusCalculatorData: BaseCalculator
    {
        /// <summary>
        /// Panel device information of all brands
        /// </summary>
        [JsonProperty("PanelDetails")]
        public List<PanelDeviceIDetails> PanelDetails { get; set; }
    }
}
