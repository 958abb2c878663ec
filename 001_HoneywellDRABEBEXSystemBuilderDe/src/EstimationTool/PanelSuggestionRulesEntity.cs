using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.EstimationTool
{
    /// <summary>
    /// Model class for Panel Suggestion API
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PanelSuggestionRulesEntity
    {
        /// <summary>
        /// Brand name
        /// </summary>
        [JsonProperty("Brand Name")]
        public string BrandName { get; set; }

        /// <summary>
        /// Panel Name
        /// </summary>
        [JsonProperty("Panel")]
        public string PanelName { get; set; }

        /// <summary>
        /// First Filter Operator Condition
        /// </summary>
        [JsonProperty("Condotion1")]
        public string Condition1 { get; set; }

        /// <summary>
        /// First Filter Operator Column
        /// </summary>
        [JsonProperty("Condition Column 1")]
        public string Column1 { get; set; }

        /// <summary>
        /// First Filter Connector (&& or ||)
        /// </summary>
        [JsonProperty("Connector1")]
        public string Connector1 { get; set; }

        /// <summary>
        /// Second Filter Operator Condition 
        /// </summary>
        [JsonProperty("Condition2")]
        public string Condition2 { get; set; }

        /// <summary>
        /// Second Filter Operator Column
        /// </summary>
        [JsonProperty("Condition Column 2")]
        public string Column2 { get; set; }

        /// <summary>
        /// Second Filter Connector (&& or ||)
        /// </summary>
        [JsonProperty("Connector2")]
        public string Connector2 { get; set; }

        /// <summary>
        /// Third Filter Operator Condition
        /// </summary>
        [JsonProperty("Condition3")]
        public string Condition3 { get; set; }

        /// <summary>
        /// Third Filter Operator Column
        /// </summary>
        [JsonProperty("Condition Column 3")]
        public string Column3 { get; set; }

        /// <summary>
        /// Third Filter Connector (&& or ||)
        /// </summary>
        [JsonProperty("Connector3")]
        public string Connector3 { get; set; }

        /// <summary>
        /// Fourth Filter Operator Condition
        /// </summary>
        [JsonProperty("Condition4")]
        public string Condition4 { get; set; }

        /// <summary>
        /// Four Filter Operator Column
        /// </summary>
        [JsonProperty("Condition Column 4")]
        public string Column4 { get; set; }

        /// <summary>
        /// Maximum Sensors Supported by this Panel
        /// </summary>
        [JsonProperty("TotalSensorsLimit")]
        public string TotalSensorsLimit { get; set; }

        /// <summary>
        /// Maximum Modules Supported by this Panel
        /// </summary>
        [JsonProperty("TotalModulesLimit")]
        public string TotalModulesLimit { get; set; }

        /// <summary>
        /// Maximum Sensors plus modules Supported by this Panel
        /// </summary>
        [JsonProperty("TotalSensorsAndModulesLimit")]
        public string TotalSensorsAndModulesLimit { get; set; }

        /// <summary>
        /// Maximum Amplifies Supported by this Panel
        /// </summary>
        [JsonProperty("TotalAmplifiersLimit")]
        public string TotalAmplifiersLimit { get; set; }

        /// <summary>
        /// Maximum Loop Supported by this Panel
        /// </summary>
        [JsonProperty("TotalLoopsLimit")]
        public string TotalLoopsLimit { get; set; }
    }
}
