using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDrop;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDrop
{
    /// <summary>
    /// Calculation Result.
    /// </summary>
    public class VoltageDropCalculationResult : CalculationResult
    {
        /// <summary>
        /// Gets or sets the serial no.
        /// </summary>
        /// <value>
        /// The serial no.
        /// </value>
        public string SerialNo { get; set; }

        /// <summary>
        /// Gets or sets the name of the power source.
        /// </summary>
        /// <value>
        /// The name of the power source.
        /// </value>
        public string PowerSourceName { get; set; }

        /// <summary>
        /// Gets or sets the power source current drawn.
        /// </summary>
        /// <value>
        /// The power source current drawn.
        /// </value>
        public float PowerSourceCurrentDrawn { get; set; }

        /// <summary>
        /// Gets or sets the circuits.
        /// </summary>
        /// <value>
        /// The circuits.
        /// </value>
        public NacCircuitConfig[] Circuits { get; set; }
    }
}
