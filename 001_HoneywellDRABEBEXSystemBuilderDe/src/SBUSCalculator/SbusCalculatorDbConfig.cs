using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator
{
    /// <summary>
    /// Model to store SBUS tool XmL data
    /// </summary>
    [XmlType("SBUSCalculationConfig")]
    public class SbusCalculatorDbConfig:DesignToolDBConfig
    {
        /// <summary>
        ///  Constructor to initialize the tool name
        /// </summary>
        public SbusCalculatorDbConfig()
        {
            // ToolName is set from CalculatorType.SBUS at construction. Serialized data that
            // carries a ToolName replaces this default, so the value reflects the stored record
            // rather than this constructor.
            ToolName = Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations.CalculatorType.SBUS.ToString();
        }

        /// <summary>
        /// list of calculations
        /// </summary>
        [XmlElement(Namespace = "SBUSCalculatorInputConfigs")]
        [JsonProperty("ToolCalcutionConfig")]
        public List<SbusCalculatorInputConfig> sbusCalculatorInputConfigs { get; set; }
    }
}
