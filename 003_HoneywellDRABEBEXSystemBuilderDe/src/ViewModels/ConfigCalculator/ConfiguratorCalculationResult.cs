/*
 * Output of a configurator calculation: panel identity fields, then net price, sales tax, shipping
 * and sell price, each as a value with a currency, plus an image and one line per part number.
 * Nothing here checks that the totals add up.
 */
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.ConfigCalculator
{
    public class ConfiguratorCalculationResult : CalculationResult
    {
        public string Id { get; set; }
        public int SerialNo { get; set; }
        public string PanelVariantUniqueName { get; set; }
        public string BrandName { get; set; }
        public string PanelVariantId { get; set; }
        public string PanelVariantName { get; set; }
        public PriceDetails TotalNetPrice { get; set; }

        public PriceDetails SalesTax { get; set; }

        public PriceDetails Shipping { get; set; }

        public PriceDetails TotalSellPrice { get; set; }

        public ImageDetails ImageDetails { get; set; }

        public List<ConfiguratorResultViewModel> PartNumberResult { get; set; }
    }
}
