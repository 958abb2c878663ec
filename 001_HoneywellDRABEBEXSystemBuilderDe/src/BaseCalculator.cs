/*
 * Holds the calculator type and brand fields that other calculator data types inherit. The JSON
 * names contain spaces. Type and brand name are marked Required.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    public class BaseCalculator
    {
        [JsonProperty("Calculator Type"), Required]
        public CalculatorType CalculatorType { get; set; }
      
        [JsonProperty("Brand Name"), Required]
        public string BrandName { get; set; }

        /// <summary>
        /// BrandId has no Required attribute, so JSON that lacks it leaves the int at 0.
        /// </summary>
        [JsonProperty("Brand Id")]
        public int BrandId { get; set; }
    }
}
