using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services
{
    /// <summary>
    /// Base of every calculator's strategy: runs one calculation on its config.
    /// </summary>
    public interface IBaseCalculationStrategy
    {
        CalculationResult ExecuteCalculation(CalculationConfig inputConfig);
    }
}
