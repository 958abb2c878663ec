/*
 * The contract for VoltageDropCalculatorService. Reading returns a list of
 * VoltageDropCalculationConfig, while the normal save takes a list of CircuitAndDeviceViewModel.
 * SaveOldVoltageDropProject accepts the same type that reads return. A HotFire import reads an
 * uploaded IFormFile, and SaveHotFireProject separately takes a list of power sources.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDrop;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDropCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDrop;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDrop.HotFireExport;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDropCalc;
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces
{
    /// <summary>
    /// Voltage drop calculator service as the controller calls it.
    /// </summary>
    public interface IVoltageDropCalculatorService
    {
        string GetDeviceSetting();
        /// <summary>
        /// Every device parameter, including the current, is passed as text, and the result comes
        /// back as a string.
        /// </summary>
        string GetDeviceSettingCurrent(string deviceType, string tone, string volume, string candela, string pattern, string deviceCurrent);
        string GetPowerSupplyDetails(int brandId);
        CalculationResponseViewModel ExecuteCalculations(CircuitAndDeviceViewModel config);
        ExportImportProjectInfo<List<VoltageDropCalculationConfig>> GetVoltageDropInputConfig(string calculationId);
        /// <summary>
        /// The parameter name projetId is used as it stands.
        /// </summary>
        List<CalculationViewModel> GetVoltageDropCalculationsList(string projetId);
        string ImportVoltageDropInputConfig(VoltageDropCalculatorDBConfig config);
        string SaveVoltageDropInputConfig(ExportImportProjectInfo<List<CircuitAndDeviceViewModel>> config);
        List<VoltageDropCalcReportResponseViewModel> GetReportResponse(List<CircuitAndDeviceViewModel> configs);
        /// <summary>
        /// Reads an uploaded file for a project and returns the configurations in the same wrapper
        /// type that GetVoltageDropInputConfig returns.
        /// </summary>
        ExportImportProjectInfo<List<VoltageDropCalculationConfig>> ImportHotFireProject(IFormFile formFile, string projectId);
        string SaveHotFireProject(string projectId, List<HotFirePowerSource> powerSourceList);
        void DeleteCalculationVoltageDropCalculator(string calculationid, string serialno);
        string SaveOldVoltageDropProject(ExportImportProjectInfo<List<VoltageDropCalculationConfig>> config);
    }
}
