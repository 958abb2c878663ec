/*
 * The contract for VADSelectionCalculatorService. ExecuteCalculations may return no result, so
 * callers must check for that before using it. Saving returns a SaveCalculationResultViewModel,
 * not the string that the other calculators' save methods return.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VADSelectionCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VADSelectionCalculator;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces
{
    /// <summary>
    /// Visual alarm device selection service as the controller calls it.
    /// </summary>
    public interface IVADSelectionCalculatorService
    {
        void DeleteVADSelectionConfig(string calculationId, string serialNo);
        VADSelectionResult? ExecuteCalculations(VADSelectionInputConfig vADSelectionInputConfig);
        /// <summary>
        /// Returns the configuration in the same wrapper type that SaveVADSelectionInputConfig
        /// accepts.
        /// </summary>
        ExportImportProjectInfo<VADSelectionInputConfig> ExtractVADSelectionConfig(string calculationId, string serialNo);
        List<CalculationViewModel> GetVADSelectionList(string projectId);
        string ImportCalculationConfig(VADSelectionDBConfig config);
        SaveCalculationResultViewModel SaveVADSelectionInputConfig(ExportImportProjectInfo<VADSelectionInputConfig> inputConfig);
    }
}
