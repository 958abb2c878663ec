/*
 * The contract for EstimationCalculatorService. Unlike the other calculators, GetCalculationConfig
 * returns the bare EstimationDataViewModel, not the ExportImportProjectInfo wrapper that
 * SaveCalculationConfig takes, so callers rebuild that wrapper before saving.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.EstimationTool;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.Estimation;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces
{
    /// <summary>
    /// Estimation calculator service as the controller calls it.
    /// </summary>
    public interface IEstimationCalculatorService
    {
        string SaveCalculationConfig(ExportImportProjectInfo<EstimationDataViewModel> config);
        List<CalculationViewModel> GetEstimationCalculationList(string projectId);
        EstimationDataViewModel GetCalculationConfig(string CalculationID, string serialNo);
        EstimationCalculationResult ExecuteCalculations(EstimationDataViewModel config);
        /// <summary>
        /// The report comes back as a string rather than a file result.
        /// </summary>
        string GetReportForConfiguration(EstimationDataViewModel configuration);
        string GetEstimationDeviceOptions(int brandId);
        /// <summary>
        /// This is the estimation import. Its parameter is an EstimationCalculatorDBConfig, despite
        /// the method sharing its name with the dB loss import.
        /// </summary>
        string ImportDBLossCalculatorInputConfig(EstimationCalculatorDBConfig dbConfig);
        void DeleteCalculationEstimationCalculator(string calculationid, string serialno);
    }
}
