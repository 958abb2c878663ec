using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine.Interfaces
{
    /// <summary>
    /// Battery Calculation Stategy Interface
    /// </summary>
    public interface IBatteryCalculationStrategy : IBaseCalculationStrategy
    {
        /// <summary>
        /// to get loop calculation results
        /// </summary>
        /// <param name="loopConfig">loopConfig</param>
        /// <returns>LoopCalculationResult</returns>
        public LoopCalculationResult GetLoopCalculationResults(LoopCalculationConfig loopConfig);

    }
}
