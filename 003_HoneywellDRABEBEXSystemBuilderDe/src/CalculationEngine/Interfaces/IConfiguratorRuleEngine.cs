/*
 * Declares a lookup that maps a part number string to an integer quantity.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine.Interfaces
{
    public interface IConfiguratorRuleEngine
    {
        public int GetQuantityForPartNumber(string partNumber);
    }
}
