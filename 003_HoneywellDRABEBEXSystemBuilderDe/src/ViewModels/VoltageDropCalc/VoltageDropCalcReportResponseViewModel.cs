/*
 * Combines a serial number, brand and power source with a list of circuit details, reusing
 * CircuitDetails from the VoltageDrop view models.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDropCalc
{
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDrop;
    using System.Collections.Generic;

    /// <summary>
    /// Voltage drop result view model
    /// </summary>
    public class VoltageDropCalcReportResponseViewModel
    {
        public string SerialNo { get; set; }
        public string PowerSourceName { get; set; }
        public int BrandId { get; set; }
        public PowerSourceViewModel Powersource { get; set; }
        /// <summary>
        /// Null unless assigned, because no empty list is created.
        /// </summary>
        public List<CircuitDetails> Circuits { get; set; }
    }
}
