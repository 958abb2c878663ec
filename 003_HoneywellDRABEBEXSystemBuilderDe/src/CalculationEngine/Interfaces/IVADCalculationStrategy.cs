/*
 * Extends the base calculation strategy with two operations: narrowing a device list by flash
 * color, mounting type and system type, and deriving an ambient factor from a selection input
 * config.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VADSelectionCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VADSelectionCalculator;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine.Interfaces
{
    public interface IVADCalculationStrategy : IBaseCalculationStrategy
    {
        public List<DeviceInfo> GetFilteredDeviceList(List<DeviceInfo> deviceInfos,
            FlashColor flashColor, MountingType mountingType,
            SystemType type);

        public double GetAmbientFactor(VADSelectionCalculationConfig inputConfig);
    }
}
