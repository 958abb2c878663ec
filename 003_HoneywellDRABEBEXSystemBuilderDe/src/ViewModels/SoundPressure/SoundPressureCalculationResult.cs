namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.SoundPressure
{
    /// <summary>
    /// Sound Pressure Result
    /// </summary>
    public class SoundPressureCalculationResult : CalculationResult
    {
        /// <summary>
        /// Sound level in dBA at the requested distance.
        /// </summary>
        public double resultdBA;
    }
}
