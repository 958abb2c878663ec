using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBLoss;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBCalculator
{
    /// <summary>
    /// Model to store db loss tool XmL data
    /// </summary>
    [XmlType("DBLossCalculationConfig")]
    public class DBLossCalculatorDBConfig : DesignToolDBConfig
    {
        /// <summary>
        /// Contructor to initialize the tool name
        /// </summary>
        public DBLossCalculatorDBConfig()
        {
            // The name comes from CalculatorType.dBLoss, so its casing must match that enum
            // member. Code that compares ToolName against the enum text depends on this, and
            // stored data may later overwrite the value.
            ToolName = CalculatorType.dBLoss.ToString();
        }

        /// <summary>
        /// Lists of Calculation data
        /// </summary>
        [XmlElement(Namespace = "DBLossCalculatorInputConfigs")]
        [JsonProperty("ToolCalcutionConfig")]
        public List<dBLossCalculationConfig> dBLossCalculationConfigs { get; set; }
    }
}
