/*
 * Empty base type with only a parameterless constructor; VoltageDropCalculationConfig derives from
 * it.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    public class CalculationConfig
    {
        #region constructors
        public CalculationConfig()
        {
            
        }
        #endregion
    }
}
