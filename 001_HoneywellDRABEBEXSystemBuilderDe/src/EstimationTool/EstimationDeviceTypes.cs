using Newtonsoft.Json;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.EstimationTool
{
    /// <summary>
    /// Estimation device type Model
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EstimationDeviceTypes
    {
        /// <summary>
        /// List of Sensors
        /// </summary>
        [JsonProperty("Sensors")]
        public List<EstimationDevice> Sensors { get; set; }

        /// <summary>
        /// List of Notifications
        /// </summary>
        [JsonProperty("Notifications")]
        public List<EstimationDevice> Notifications { get; set; }

        /// <summary>
        /// List of Annunciators
        /// </summary>
        [JsonProperty("Annuciators")]
        public List<EstimationDevice> Annuciators { get; set; }
    }
}
