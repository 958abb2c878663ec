/*
 * Carries one brand's loop capacity and identifier together with its sensor, notification and
 * annunciator device lists.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;

using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.EstimationTool;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http.Headers;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.Estimation
{
    [ExcludeFromCodeCoverage]
    public class EstimationBrandData
    {
        public int LoopCapacity { get; set; }

        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        public string BrandName { get; set; } = string.Empty;

        /// <summary>
        /// Each of the three lists starts empty but is declared nullable, so a caller may still
        /// assign null and readers must allow for it.
        /// </summary>
        public List<EstimationDevice>? ListSensors { get; set; } = new List<EstimationDevice>();

        public List<EstimationDevice>? ListNotifications { get; set; } = new List<EstimationDevice>();

        public List<EstimationDevice>? ListAnnunciators { get; set; } = new List<EstimationDevice>();

        public int BrandId { get; set; }
    }
}
