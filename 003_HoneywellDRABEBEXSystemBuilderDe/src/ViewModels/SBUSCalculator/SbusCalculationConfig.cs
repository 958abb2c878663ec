/*
 * Extends the shared calculation config with the chosen panel variant, a buffer percentage and
 * per-device configuration entries.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.SBUSCalculator
{
    public class SbusCalculationConfig : CalculationConfig
    {
        public int PanelVariantId { get; set; }
        public string PanelVariantName { get; set; }
        /// <summary>
        /// No range check is made when this is assigned.
        /// </summary>
        public double BufferPercentage { get; set; }
        public List<DeviceCalculationConfig> DeviceConfig { get; set; }
    }
}
