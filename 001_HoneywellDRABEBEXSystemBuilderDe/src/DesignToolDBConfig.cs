/*
 * Base record for a saved tool configuration, adding a project id and tool name to
 * PersistentObject's id and timestamps. XmlType gives it the XML type name CalculationConfig.
 */
using System.Xml.Serialization;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    /// <summary>
    /// DesignTools Configuration
    /// </summary>
    [XmlType("CalculationConfig")]
    [System.Serializable()]
    public class DesignToolDBConfig : PersistentObject
    {
        public DesignToolDBConfig()
        {
        }

        public string ProjectId { get; set; }

        public string ToolName { get; set; }
    }
}
