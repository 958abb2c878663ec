using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.SBUSCalculator
{
    /// <summary>
    /// SBUS result totals. IsValid reports whether the total fits the panel limits.
    /// </summary>
    public class SBUSCalculationResult : CalculationResult
    {
        public double TotalBandwidth { get; set; }
        public int TotalModules { get; set; }
        public bool IsValid { get; set; }

        /// <summary>
        /// Gets or sets the device results.
        /// </summary>
        /// <value>
        /// The device results.
        /// </value>
        public List<DeviceDetailViewModel> deviceResults { get; set; }
    }
}
