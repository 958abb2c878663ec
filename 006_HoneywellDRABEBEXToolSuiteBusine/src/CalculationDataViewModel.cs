/*
 * Groups a brand's calculation variants under one calculation id; here the brand id is a string,
 * unlike CalculationConfig.
 */
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.ToolSuite.BusinessEntities{
    public class CalculationDataViewModel
    {
        public string BrandId { get; set; }
        public string BrandName { get; set; }
        public string CalculationId { get; set; }
        public List<CalculationVariant> CalculationVariants { get; set; }
    }
}
