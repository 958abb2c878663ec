/*
 * Bundles header labels for the brand and parameter columns with a list of per-brand calculation
 * data rows.
 */
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.ToolSuite.BusinessEntities{
    public class CalculationSummary
    {
        public string BrandNameHeader { get; set; }
        public string ParameterNameHeader { get; set; }

        public List<CalculationDataViewModel> CalculationData { get; set; }

    }
}
