using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.Strobe;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces
{
    /// <summary>
    /// Strobe calculation service as the controller calls it.
    /// </summary>
    public interface IStrobeCalculationService
    {
        List<StrobeCalculatorViewModel> Calculate(StrobeCalculatorInput input);
    }
}
