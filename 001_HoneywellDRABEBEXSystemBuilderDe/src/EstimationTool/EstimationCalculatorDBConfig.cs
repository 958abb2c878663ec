/*
 * Holds the Estimation tool's saved calculations for XML and JSON storage. The constructor sets
 * the inherited ToolName, and the user inputs are kept in a list under the ToolCalcutionConfig
 * JSON key, the same key the other tools' DB configs use.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.EstimationTool
{
    /// <summary>
    /// Model to store Estimation tool XmL data
    /// </summary>
    [XmlType("EstimationCalculationConfig")]
    [ExcludeFromCodeCoverage]
    public class EstimationCalculatorDBConfig : DesignToolDBConfig
    {
        public EstimationCalculatorDBConfig()
        {
            // ToolName is the text of the enum member's name, so renaming the Estimation member
            // changes the stored tool name.
            ToolName = Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations.CalculatorType.Estimation.ToString();
        }

        /// <summary>
        /// List of calculations
        /// </summary>
        [XmlElement(Namespace = "EstimationCalculatorInputConfigs")]
        [JsonProperty("ToolCalcutionConfig")]
        public List<EstimationCalculationInputConfig> estimationCalculationInputConfigs { get; set; }
    }
}
