/*
 * Names a battery standard with its alarm and quiescent values held as strings, not numbers.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    public class BatteryStandard
    {
        public string Name { get; set; }
        public string Alarm { get; set; }
        public string Quiscent { get; set; }
    }
}
