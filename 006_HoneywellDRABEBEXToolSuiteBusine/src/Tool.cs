/*
 * Describes a tool by id, internal and display names and description, with two path strings,
 * enable and project flags, and content entries.
 */
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities.Enum;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Honeywell.DRABEBEX.ToolSuite.BusinessEntities {
    public class Tool
    {
        public string ToolId { get; set; }
        public string ToolName { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string ElectronPath { get; set; }
        public string DevPath { get; set; }
        public bool Enable { get; set; }

        public bool ProjectAvailable { get; set; }
        public string ContentHeader { get; set; }
        public List<ContentData> Content { get; set; }
    }

    /// <summary>
    /// Args is a single string here, whereas CalculationConfig.Args is a list of strings.
    /// </summary>
    public class ContentData
    {
        public string Brand { get; set; }
        public string Args { get; set; }
    }
}
