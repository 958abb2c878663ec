using Newtonsoft.Json;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.EstimationTool
{
    /// <summary>
    /// Entity for Estimation tool
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EstimationModuleData : BaseCalculator
    {
        /// <summary>
        /// Loop capacity
        /// </summary>
        [JsonProperty("loopCapacity")]
        public int LoopCapacity { get; set; }

        /// <summary>
        /// Number of loops supported
        /// </summary>
        [JsonProperty("loopSupported")]
        public int LoopSupported { get; set; }

        /// <summary>
        /// Number of loop cards used
        /// </summary>
        [JsonProperty("loopCard")]
        public int LoopCard { get; set; }

        /// <summary>
        /// Number of Voicecontroller used
        /// </summary>
        [JsonProperty("voiceControllerDVC")]
        public int VoiceController { get; set; }

        /// <summary>
        /// List of Estimation devices
        /// </summary>
        [JsonProperty("Estimation Devices")]
        public List<EstimationDevice> EstimationDevices { get; set; }
    }
}
