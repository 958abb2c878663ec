/*
 * Pairs an integer id with a quantity, both named in lower case.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator
{
    public class LoopCardEntity
    {
        public int id { get; set; }
        public int quantity { get; set; }
    }
   
}
