/*
 * Describes one user-defined device by name, quantity and description, with alarm and quiescent
 * floats spelled Alaram and Quiscent.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    public class CustomDeviceCalculationConfig
    {
        public string CustomDeviceName { get; set; }
        public int CustomDeviceQuantity { get; set; }
        public float CustomDeviceAlaram { get; set; }
        public float CustomDeviceQuiscent { get; set; }
        public string CustomDeviceDescription { get; set; }
    }

}
