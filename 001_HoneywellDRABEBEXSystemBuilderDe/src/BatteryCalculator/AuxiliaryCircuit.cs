/*
 * Describes one auxiliary circuit by name, with an isNac flag, a showConfigure flag, alarm and
 * quiescent floats, and an array of device configurations.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    public class AuxiliaryCircuit
    {
        public string name { get; set; }
        public bool isNac { get; set; }
        public bool showConfigure { get; set; }
        public float alaram { get; set; }
        public float quiescent { get; set; }
        public AuxiliaryDeviceData[] auxConfiguration { get; set; }
    }
}
