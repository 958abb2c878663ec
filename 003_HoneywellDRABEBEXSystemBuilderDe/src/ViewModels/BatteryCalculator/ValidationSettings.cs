/*
 * Pairs a maximum capacity with an actual capacity, both floats, without comparing them.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator
{
    public class ValidationSettings
    {
        public float MaxCapacity { get; set; }
        public float ActualCapacity { get; set; }
    }
}
