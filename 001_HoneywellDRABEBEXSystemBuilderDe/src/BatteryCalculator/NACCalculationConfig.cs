/*
 * Names one NAC circuit with its alarm and quiescent floats, spelled Alaram and Quiscent.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    public class NACCalculationConfig
    {
        public string NACName { get; set; }
        public float NACAlaram { get; set; }
        public float NACQuiscent { get; set; }
    }

}
