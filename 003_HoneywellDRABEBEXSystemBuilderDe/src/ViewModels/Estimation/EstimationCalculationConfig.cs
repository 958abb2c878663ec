using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;

using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.EstimationTool;

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.Estimation
{
    /// <summary>
    /// Estimation Calculator
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EstimationCalculationConfig : CalculationConfig
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public int BrandId { get; set; }

        /// <summary>
        /// Gets or sets the name of the brand.
        /// </summary>
        /// <value>
        /// The name of the brand.
        /// </value>
        public string BrandName { get; set; }

        /// <summary>
        /// Gets or sets the loop capacity.
        /// </summary>
        /// <value>
        /// The loop capacity.
        /// </value>
        public float LoopCapacity { get; set; }

        /// <summary>
        /// Gets or sets the address points.
        /// </summary>
        /// <value>
        /// The address points.
        /// </value>
        public int AddressPoints { get; set; }

        /// <summary>
        /// Gets or sets the loop supported.
        /// </summary>
        /// <value>
        /// The loop supported.
        /// </value>
        public int LoopSupported { get; set; }

        /// <summary>
        /// Gets or sets the voice controller.
        /// </summary>
        /// <value>
        /// The voice controller.
        /// </value>
        public int voiceController { get; set; }

        /// <summary>
        /// Gets or sets the power supply selected.
        /// </summary>
        /// <value>
        /// The power supply selected.
        /// </value>
        public string powerSupplySelected { get; set; }

        /// <summary>
        /// Gets or sets the size of the amp.
        /// </summary>
        /// <value>
        /// The size of the amp.
        /// </value>
        public int ampSize { get; set; }

        /// <summary>
        /// Gets or sets the loop card.
        /// </summary>
        public int loopCard { get; set; }

        /// <summary>
        /// Gets or sets the estimation device list.
        /// </summary>
        /// <value>
        /// The estimation device list.
        /// </value>
        public List<EstimationDevice> Sensors { get; set; }

        /// <summary>
        /// Gets or sets the notifications.
        /// </summary>
        /// <value>
        /// The notifications.
        /// </value>
        public List<EstimationDevice> Notifications { get; set; }

        /// <summary>
        /// Gets or sets the annunciators.
        /// </summary>
        /// <value>
        /// The annunciators.
        /// </value>
        public List<EstimationDevice> Annunciators { get; set; }
    }
}
