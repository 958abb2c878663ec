/*
 * Specialises DesignToolDBConfig for the battery calculator: the constructor stamps ToolName with
 * the name of the Battery enum member, and the list of input configs serializes under XML type
 * BatteryCalculationConfig.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    [XmlType("BatteryCalculationConfig")]
    public class BatteryCalculatorDBConfig:DesignToolDBConfig
    {
        public BatteryCalculatorDBConfig()
        {
            ToolName =CalculatorType.Battery.ToString();
        }
        /// <summary>
        /// The JSON key is spelled ToolCalcutionConfig, and the configurator config uses the same
        /// key, so stored JSON must use that spelling to bind.
        /// </summary>
        [XmlElement(Namespace = "BatteryCalculatorInputConfigs")]
        [JsonProperty("ToolCalcutionConfig")]
        public List<BatteryCalculatorInputConfig> batteryCalculatorInputConfigs { get; set; }
    }
}
