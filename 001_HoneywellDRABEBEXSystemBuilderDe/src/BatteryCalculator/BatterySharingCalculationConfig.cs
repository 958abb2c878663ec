/*
 * Names one battery-sharing entry with its alarm and quiescent floats, whose property names are
 * spelled Alaram and Quiscent.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    public class BatterySharingCalculationConfig
    {
        public string BatterySharingName { get; set; }
        public float BatterySharingAlaram { get; set; }
        public float BatterySharingQuiscent { get; set; }
    }

}
