/*
 * Describes one calculation by its id, tool, brand name and brand id.
 */
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.ToolSuite.BusinessEntities {
    public class CalculationDetails{
        public string CalculationId { get; set; }
        public string ToolName { get; set; }
        public string BrandName { get; set; }
        public int BrandId { get; set; }
        /// <summary>
        /// A list rather than a dictionary, so pairs keep their order and keys may repeat.
        /// </summary>
        public List<System.Collections.Generic.KeyValuePair<string, string>> Parameters { get; set; }
    }
}
