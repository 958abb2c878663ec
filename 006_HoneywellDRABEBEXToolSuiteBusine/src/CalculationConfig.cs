/*
 * Describes one calculation run: its id, tool name, numeric brand id, argument strings and a
 * status text.
 */
using System.Collections.Generic;
using Honeywell.DRABEBEX.ToolSuite.BusinessEntities.Enum;

namespace Honeywell.DRABEBEX.ToolSuite.BusinessEntities
{
    public class CalculationConfig
    {
        public string CalculationId { get; set; }
        public string ToolName { get; set; }
        public int BrandId { get; set; }
        public List<string> Args { get; set; }
        public string Status { get; set; }
    }
}
