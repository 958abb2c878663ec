using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator
{
    /// <summary>
    /// Model to hold inout to proceed the calculation, it holds the user inputs
    /// </summary>
    public class SbusCalculatorInputConfig
    {
        /// <summary>
        /// Brand information
        /// </summary>
        public int BrandId { get; set; }

        /// <summary>
        /// Brand name
        /// </summary>
        public string BrandName { get; set; }

        /// <summary>
        /// Panel variant id
        /// </summary>
        public int PanelVariantId { get; set; }

        /// <summary>
        /// Panel variant name
        /// </summary>
        public string PanelVariantName { get; set; }

        /// <summary>
        /// Panel name
        /// </summary>
        public string PanelName { get; set; }

        /// <summary>
        /// Panel serial no
        /// </summary>
        public string SerialNo { get; set; }

        /// <summary>
        /// SBUS count
        /// </summary>
        public int SBUSCount { get; set; }

        /// <summary>
        /// Max panel count
        /// </summary>
        public int MaxPanelsCount { get; set; }

        /// <summary>
        /// List of panels
        /// </summary>
        public List<SbusDeviceConfig> DeviceCalculationConfigs { get; set; }
    }
}
