/*
 * Pricing holds an id, part number and currency; SilverPricingInfo and GoldPricingInfo each add
 * one double price value for their tier.
 */
using System.Diagnostics.CodeAnalysis;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Configurator
{
    [ExcludeFromCodeCoverage]
    public class Pricing
    {
        public int PricingId { get; set; }
        public string PartNumber { get; set; }
        public string Currency { get; set; }
    }

    [ExcludeFromCodeCoverage]
    public class SilverPricingInfo : Pricing
    {
        public double SilverPricingValue { get; set; }
    }

    public class GoldPricingInfo : Pricing
    {
        public double GoldPricingValue { get; set; }
    }
}
