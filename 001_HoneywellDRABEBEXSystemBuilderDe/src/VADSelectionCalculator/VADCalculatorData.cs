using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VADSelectionCalculator
{
    /// <summary>
    /// Model for storing All the Device details VAD Tool
    /// </summary>
    public class VADCalculatorData: BaseCalculator
    {
        /// <summary>
        /// List of devices
        /// </summary>
        public List<DeviceInfo> DeviceInfoList { get; set; }
    }
}
