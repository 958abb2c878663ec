/*
 * Extends BaseCalculator with the panel variant list, bound from the JSON key "Panel Variants",
 * which contains a space.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    public class BatteryCalculatorData:BaseCalculator
    {
        #region Properties

        [JsonProperty("Panel Variants")]
        public List<PanelVariant> PanelVariants { get; set; }
        #endregion
    }    
}
