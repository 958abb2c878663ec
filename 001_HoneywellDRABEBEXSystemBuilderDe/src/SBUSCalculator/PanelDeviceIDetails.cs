using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator
{
    /// <summary>
    /// SBUS Loop details
    /// </summary>
    public class PanelDeviceIDetails
    {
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
        /// Panel buffer (mA) of the selected panel
        /// </summary>
        public double BufferPercentage { get; set; }

        /// <summary>
        /// SBUS count of the selected panel
        /// </summary>
        public int SBUSCount { get; set; }

        /// <summary>
        /// Max panel count of the selected panel
        /// </summary>
        public int MaxPanelsCount { get; set; }

        /// <summary>
        /// List of devices in the panel
        /// </summary>
        public List<DeviceDetail> DeviceDetails { get; set; }
    }
}
