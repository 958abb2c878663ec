/*
 * Holds PmbName, a name, and alarm and quiescent values as floats.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator
{
    public class PmbAuxCalculationConfig
    {
        public string PmbName { get; set; }
        public string Name { get; set; }
        public float Alaram { get; set; }
        public float Quiscent { get; set; }
    }
}
