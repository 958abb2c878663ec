/*
 * Names one calculation variant alongside its serial number, kept as a string.
 */
namespace Honeywell.DRABEBEX.ToolSuite.BusinessEntities{
    public class CalculationVariant{
        public string SerialNo { get; set; }

        public string VariantName { get; set; }
    }
}
