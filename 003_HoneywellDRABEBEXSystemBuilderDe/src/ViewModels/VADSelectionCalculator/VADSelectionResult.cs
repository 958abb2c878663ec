namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VADSelectionCalculator
{
    using System.Collections.Generic;

    /// <summary>
    /// VAD Selection Result
    /// </summary>
    public class VADSelectionResult : CalculationResult
    {
        /// <summary>
        /// Gets or sets the vad selection result data.
        /// </summary>
        /// <value>
        /// The vad selection result data.
        /// </value>
        public List<VADDeviceResult> VADSelectionResultData { get; set; }
    }
}
