/*
 * Identifies a power source by serial number and name and reports its overall current with the
 * circuit configurations.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDrop;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDrop
{
    // <summary>
    /// Response view model for voltage drop calculation
    // </summary>
    public class CalculationResponseViewModel
    {
        public string SerialNo { get; set; }
        public string PowerSourceName { get; set; }
        /// <summary>
        /// A double, while the circuit currents in Circuit are floats.
        /// </summary>
        public double OverallCurrentDrawn { get; set; }
        public NacCircuitConfig[] Circuits { get; set; }
    }
}
