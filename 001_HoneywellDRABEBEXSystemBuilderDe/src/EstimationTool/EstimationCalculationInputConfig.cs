using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;


namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.EstimationTool
{
    /// <summary>
    /// Model to hold inout to proceed the calculation, it holds the user inputs
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EstimationCalculationInputConfig
    {
        /// <summary>
        /// Loop capacity and support counts stay as plain integers, so zero is a valid stored
        /// value. Callers must handle zero before dividing by these.
        /// </summary>
        public int LoopCapacity { get; set; }
        public string EstimationName { get; set; }
        public string BrandName { get; set; }
        public int LoopSupported { get; set; }
        /// <summary>
        /// loopCard and voiceController keep lower-case names. Serializers without a rename
        /// attribute write these exact names, so changing the case would break existing stored
        /// data.
        /// </summary>
        public int loopCard { get; set; }
        public int voiceController { get; set; }
        public int BrandId { get; set; }
        public string PowerSupply { get; set; }
        public int AMPSize { get; set; }
        public string SerialNo { get; set; }

        /// <summary>
        /// Sensors list in estimation
        /// </summary>
        public List<EstimationDevice> Sensors { get; set; }

        /// <summary>
        /// Notifications list in estimation
        /// </summary>
        public List<EstimationDevice> Notifications { get; set; }

        /// <summary>
        /// Annunciators list in estimation
        /// </summary>
        public List<EstimationDevice> Annunciators { get; set; }
    }
}
