/*
 * Identifies a power supply by an integer id, a name and a model number.
 */
using System.Xml.Serialization;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDrop
{
    public class PowerSupplyDetails
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string ModelNumber { get; set; }
    }
}
