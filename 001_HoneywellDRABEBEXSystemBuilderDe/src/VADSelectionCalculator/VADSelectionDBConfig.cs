using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VADSelectionCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VADSelectionCalculator
{
    /// <summary>
    /// Model to store VAD tool XmL data
    /// </summary>
    [XmlType("VADSelectionDBConfig")]
    public class VADSelectionDBConfig : DesignToolDBConfig
    {
        /// <summary>
        /// Contructor to initialize the tool name
        /// </summary>
        public VADSelectionDBConfig()
        {
            // The tool name comes from the VAD member of CalculatorType, so renaming that enum
            // member changes the ToolName written for every new VAD config. Deserialized data can
            // still overwrite it after construction.
            ToolName = CalculatorType.VAD.ToString();
        }

        /// <summary>
        /// List of Calculation data
        /// </summary>
        [XmlElement(Namespace = "VADSelectionInputConfigs")]
        [JsonProperty("ToolCalcutionConfig")]
        public List<VADSelectionInputConfig> VADSelectionInputConfigs { get; set; }
    }
}
