/*
 * Loop protocol enum whose XmlEnum names make XmlSerializer write "Opal" and "Clip".
 */
using System.Xml.Serialization;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    public enum LoopProtocolForCalculator
    {
        [XmlEnum(Name = "Opal")]
        OPAL = 1,

        [XmlEnum(Name = "Clip")]
        CLIP = 2
    }
}
