/*
 * Pairs a sound level in dBA with a distance, as public fields.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.SoundPressure
{
    public class SoundPressureCalculationViewModel
    {
        public double dBA;
        public double Feet;
    }
}
