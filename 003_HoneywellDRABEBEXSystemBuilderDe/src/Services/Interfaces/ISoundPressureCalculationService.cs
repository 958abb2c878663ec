using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.SoundPressure;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces
{
    /// <summary>
    /// Sound pressure calculation service as the controller calls it.
    /// </summary>
    public interface ISoundPressureCalculationService
    {
        List<SoundPressureCalculationViewModel> Calculate(int dBSpecValue, double baseDistance);
    }
}
