using System.Collections.Generic;
using System.Xml.Serialization;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.ConfigCalculator
{
    /// <summary>
    /// Config tool input xml
    /// </summary>
    [XmlType("ConfiguratorImportConfig")]
    public class ConfiguratorInputConfig
    {
        /// <summary>
        /// DesignTool Id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Brand Id
        /// </summary>
        public string BrandId { get; set; }

        /// <summary>
        /// Brand Name
        /// </summary>
        public string BrandName { get; set; }

        /// <summary>
        /// Panel Variant Id
        /// </summary>
        public string PanelVariantId { get; set; }

        /// <summary>
        /// Serial Number
        /// </summary>
        public string SerialNo { get; set; }

        /// <summary>
        /// Panel Variant Name
        /// </summary>
        public string PanelVariantName { get; set; }

        /// <summary>
        /// Variant Unique Name
        /// </summary>
        public string PanelVariantUniqueName { get; set; }

        /// <summary>
        /// To check whether config file is valid
        /// </summary>
        public bool IsValidForm { get; set; }

        /// <summary>
        /// Panel Questions where answer is '1'
        /// </summary>
        public List<QuestionImportConfig> PanelQuestionsMandatory { get; set; }

        /// <summary>
        /// Panel Questions where answer is not '0'
        /// </summary>
        public List<QuestionImportConfig> PanelQuestions { get; set; }
    }
}
