/*
 * Describes a selectable battery type with display text, a translation key, and float capacity and
 * voltage.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    public class BatteryType
    {
        public string Type { get; set; }
        public string DisplayName { get; set; }
        public string DisplayNameTranslationKey { get; set; }
        public float Capacity { get; set; }
        public float Voltage { get; set; }
    }
}
