/*
 * One part line in a configurator result: quantity, part number and description, unit price and
 * line total as PriceDetails, and sheet links. Nothing relates LineTotal to quantity times unit
 * price.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.ConfigCalculator
{
    public class ConfiguratorResultViewModel
    {
        public string Id { get; set; }
        public int Quantity { get; set; }
        public string PartNumber { get; set; }
        public string Description { get; set; }
        public PriceDetails UnitPrice { get; set; }
        public PriceDetails LineTotal { get; set; }
        public string DataSheetUrl { get; set; }
        public string InstallSheetUrl { get; set; }
    }
}
