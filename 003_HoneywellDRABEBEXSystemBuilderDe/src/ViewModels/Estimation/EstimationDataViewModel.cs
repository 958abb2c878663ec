namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.Estimation
{
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.EstimationTool;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Saved estimation record. The Sensors, Notifications and Annunciators lists have no
    /// initializer, so they stay null when they are not supplied. Serial number links the record to
    /// saved calculations.
    /// </summary>
    [Serializable]
    [ExcludeFromCodeCoverage]
    public class EstimationDataViewModel
    {
        /// <summary>
        /// Gets or sets the loop capacity.
        /// </summary>
        public int LoopCapacity { get; set; }

        /// <summary>
        /// Gets or sets the name of the estimation.
        /// </summary>
        public string EstimationName { get; set; }

        /// <summary>
        /// Gets or sets the name of the brand.
        /// </summary>
        public string BrandName { get; set; }

        /// <summary>
        /// Gets or sets the loop supported.
        /// </summary>
        public int LoopSupported { get; set; }

        /// <summary>
        /// Gets or sets the loop card.
        /// </summary>
        public int loopCard { get; set; }

        /// <summary>
        /// Gets or sets the voice controller.
        /// </summary>
        public int voiceController { get; set; }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        public int BrandId { get; set; }

        /// <summary>
        /// Gets or sets the power supply.
        /// </summary>
        public string PowerSupply { get; set; }

        /// <summary>
        /// Gets or sets the size of the amp.
        /// </summary>
        public int AMPSize { get; set; }

        /// <summary>
        /// Gets or sets the serial no.
        /// </summary>
        public string SerialNo { get; set; }

        /// <summary>
        /// Sensor Details
        /// </summary>
        public List<EstimationDevice> Sensors { get; set; }

        /// <summary>
        /// Notification Details
        /// </summary>
        public List<EstimationDevice> Notifications { get; set; }

        /// <summary>
        /// Annunciator Details
        /// </summary>
        public List<EstimationDevice> Annunciators { get; set; }
    }
}
