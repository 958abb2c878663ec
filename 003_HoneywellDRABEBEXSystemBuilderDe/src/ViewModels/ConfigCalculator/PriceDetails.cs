/*
 * A monetary amount as a double, with its currency as text.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.ConfigCalculator
{
    public class PriceDetails
    {
        public double Value { get; set; }
        public string Currency { get; set; }
    }
}
