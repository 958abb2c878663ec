namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.DBLoss
{
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBLoss;

    /// <summary>
    /// dB Loss Result view model
    /// </summary>
    public class CalculationResponseViewModel
    {
        /// <summary>
        /// Gets or sets the serial no.
        /// </summary>
        /// <value>
        /// The serial no.
        /// </value>
        public string SerialNo { get; set; }

        /// <summary>
        /// Gets or sets the name of the amp.
        /// </summary>
        /// <value>
        /// The name of the amp.
        /// </value>
        public string AmplifierName { get; set; }

        /// <summary>
        /// Gets or sets the overall watts.
        /// </summary>
        /// <value>
        /// The overall watts.
        /// </value>
        public double OverallWatts { get; set; }

        /// <summary>
        /// Gets or sets the overall dB loss.
        /// </summary>
        /// <value>
        /// The overall dB loss.
        /// </value>
        public double OveralldBLoss { get; set; }

        /// <summary>
        /// Gets or sets the maximum dB loss.
        /// </summary>
        /// <value>
        /// The maximum dB loss.
        /// </value>
        public double MaximumdBLoss { get; set; }

        /// <summary>
        /// Gets or sets the total maximum dB loss.
        /// </summary>
        /// <value>
        /// The total maximum dB loss.
        /// </value>
        public double TotalMaximumdBLoss { get; set; }

        /// <summary>
        /// Gets or sets the circuits.
        /// </summary>
        /// <value>
        /// The circuits.
        /// </value>
        public SpeakerCircuitConfig[] Circuits { get; set; }
    }
}
