/*
 * Holds three float totals for auxiliary circuits: a pmbCount plus summed alarm and quiescent
 * values.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    public  class AuxCircuitDetails
    {
        public float pmbCount { get; set; }
        public float totalAlaram { get; set; }
        public float totalQuiescent { get; set; }
    }
}
