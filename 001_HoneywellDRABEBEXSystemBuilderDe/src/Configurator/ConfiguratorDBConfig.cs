/*
 * Specialises DesignToolDBConfig for the configurator: the constructor sets ToolName to the name
 * of the Configurator enum member, and the list serializes under XML type
 * ConfiguratorCalculationConfig and the same JSON key ToolCalcutionConfig that the battery config
 * uses.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.ConfigCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Configurator
{
    [XmlType("ConfiguratorCalculationConfig")]
    public class ConfiguratorDBConfig:DesignToolDBConfig
    {
        public ConfiguratorDBConfig()
        {
            ToolName = CalculatorType.Configurator.ToString();
        }
        [XmlElement(Namespace = "ConfiguratorInputConfigs")]
        [JsonProperty("ToolCalcutionConfig")]
        public List<ConfiguratorInputConfig> configuratorImportConfigs { get; set; }
    }
}
