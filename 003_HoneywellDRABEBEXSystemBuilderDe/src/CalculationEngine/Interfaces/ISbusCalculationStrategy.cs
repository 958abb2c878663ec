/*
 * Extends the base calculation strategy with one operation that turns a device configuration and a
 * buffer percentage into a bandwidth percentage.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine.Interfaces
{
    public interface ISbusCalculationStrategy : IBaseCalculationStrategy
    {
        public double CalculateBandwidthPercentage(DeviceCalculationConfig config, double bufferPercentage);
    }
}
