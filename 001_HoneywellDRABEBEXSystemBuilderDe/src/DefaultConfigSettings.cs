/*
 * Holds a default cable length as a float and a CableType from the battery calculator namespace.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities
{
    public class DefaultConfigSettings
    {
        public float CableLength { get; set; }

        public CableType CableType { get; set; }
    }
}
