/*
 * Describes one SBUS entry by identifier and name, with its module count, bandwidth used, a status
 * text and per-device results.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.SBUSCalculator
{
    public class SbusResultViewModel
    {
        public int SbusId { get; set; }
        public string SbusName { get; set; }
        public int NoOfModules { get; set; }
        /// <summary>
        /// Kept as a double, so fractional bandwidth values are preserved.
        /// </summary>
        public double BandWidthUsed { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// Gets or sets the device results.
        /// </summary>
        /// <value>
        /// The device results.
        /// </value>
        public List<DeviceDetailViewModel> DeviceResults { get; set; }
    }
}
