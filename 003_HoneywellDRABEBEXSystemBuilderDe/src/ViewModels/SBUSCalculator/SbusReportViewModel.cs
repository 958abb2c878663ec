/*
 * Gathers report fields for one SBUS calculation: brand, panel variant, project and panel names,
 * per-device details, totals and a status string.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.SBUSCalculator
{
    public class SbusReportViewModel
    {
        public string brand { get; set; }
        public string panelVariant { get; set; }
        public string projectName { get; set; }
        public string panelName { get; set; }
        public int Id { get; set; }
        public List<DeviceDetailViewModel> DeviceDetails { get; set; }
        public double TotalBandwidth { get; set; }
        public int TotalModules { get; set; }
        /// <summary>
        /// Free-form text, since no fixed set of values is enforced here.
        /// </summary>
        public string Status { get; set; }
    }
}
