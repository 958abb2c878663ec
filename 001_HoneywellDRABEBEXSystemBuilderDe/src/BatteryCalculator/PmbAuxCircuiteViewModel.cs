/*
 * Plain data holder with a PmbName and Name, plus float Alaram and Quiscent values.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator
{
    public class PmbAuxCircuiteViewModel
    {
        public string PmbName { get; set; }
        public string Name { get; set; }
        public float Alaram { get; set; }
        public float Quiscent { get; set; }
    }
}
