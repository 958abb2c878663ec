/*
 * Links a calculation and tool to a brand; parameters are a list of string pairs, so keys may
 * repeat.
 */
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels
{
    public class ToolSuiteProjectViewModel
    {
        public string CalculationId { get; set; }
        public string ToolName { get; set; }
        public string BrandName { get; set; }
        public int BrandId { get; set; }
        public List<KeyValuePair<string, string>> Parameters { get; set; }
    }
}
