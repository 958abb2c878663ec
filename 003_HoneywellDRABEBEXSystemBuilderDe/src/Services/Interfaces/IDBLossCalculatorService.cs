/*
 * The contract for DBLossCalculatorService. ExecuteCalculations takes a single
 * AmplifierAndDeviceViewModel, while saving and reporting take a list of them. Reading returns a
 * list of dBLossCalculationConfig, which is a different element type from the one
 * SaveDBLossCalculatorInputConfig accepts, but the same one SaveOldDBLossProjects accepts.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBLoss;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.DBLoss;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces
{
    /// <summary>
    /// dB loss calculator service as the controller calls it.
    /// </summary>
    public interface IDBLossCalculatorService
    {
        string GetAmplifiers(int brandId);
        string GetDeviceSetting();
        List<CalculationViewModel> GetDBLossCalculationsList(string projectId);
        CalculationResponseViewModel ExecuteCalculations(AmplifierAndDeviceViewModel config);
        ExportImportProjectInfo<List<dBLossCalculationConfig>> GetDBLossCalculatorInputConfig(string calculationId);
        string ImportDBLossCalculatorInputConfig(DBLossCalculatorDBConfig config);
        string SaveDBLossCalculatorInputConfig(ExportImportProjectInfo<List<AmplifierAndDeviceViewModel>> config);
        List<dbLossCalcReportResponseViewModel> GetReportResponse(List<AmplifierAndDeviceViewModel> configs);
        /// <summary>
        /// All three inputs are strings, including watts, and the rating comes back as a string.
        /// </summary>
        string GetDeviceDBRating(string deviceType, string watts, string devicedBRating);
        void DeleteCalculationDbLossCalculator(string calculationid, string serialno);
        string SaveOldDBLossProjects(ExportImportProjectInfo<List<dBLossCalculationConfig>> config);
    }
}
