/*
 * Stored configuration of the voltage drop tool. It is a DesignToolDBConfig whose constructor
 * fixes ToolName, and it carries a list of VoltageDropCalculationConfig entries. In XML that list
 * is written under a namespace, and in JSON it is named ToolCalcutionConfig.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDrop;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDropCalculator
{
    /// <summary>
    /// CalculationConfig
    /// </summary>
    [XmlType("VoltageDropCalculationConfig")]
    public class VoltageDropCalculatorDBConfig : DesignToolDBConfig
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public VoltageDropCalculatorDBConfig() : base()
        {
            // ToolName is set from the enum member's name via ToString, so renaming that member
            // changes the stored tool name.
            ToolName = CalculatorType.VoltageDrop.ToString();
        }

        /// <summary>
        /// List of Config of Voltage Drop
        /// </summary>
        [XmlElement(Namespace = "VoltageDropCalculatorInputConfigs")]
        [JsonProperty("ToolCalcutionConfig")]
        public List<VoltageDropCalculationConfig> voltageDropCalculationConfigs { get; set; }
    }
}
