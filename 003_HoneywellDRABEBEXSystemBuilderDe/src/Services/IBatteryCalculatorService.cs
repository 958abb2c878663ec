/*
 * The contract for BatteryCalculatorService, registered as scoped in Program. Most lookups return
 * a plain string instead of a typed object, so their shape is set by the implementation, not by
 * this contract. Calculations, configurations and the export come back as typed objects. A saved
 * calculation is addressed by a calculationId and serialNo pair, and the same pair is used to read
 * it and to delete it.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services
{
    /// <summary>
    /// Battery calculator service as the controller calls it.
    /// </summary>
    public interface IBatteryCalculatorService
    {
        string GetPanelOptions(int brandId);
        string GetBatteryRequirements();
        List<CalculationViewModel> GetBatteryCalculationList(string projectId);
        string GetModulesAndDevices(int brandId, int panelVariantId, string protocol, string deviceFamily);
        BatteryCalculationResultViewModel ExecuteCalculations(BatteryCalculatorInputConfig config);
        /// <summary>
        /// The name is spelled as it stands. It returns the configuration in the same
        /// ExportImportProjectInfo wrapper type that SaveCalculationConfig accepts.
        /// </summary>
        ExportImportProjectInfo<BatteryCalculatorInputConfig> GetCalculatonConfig(string calculationId, string serialNo);
        string GetPanelModules(int brandId, int panelVariantId);
        string GetLoopCard(int brandId, int panelVariantId, int NoOfLoops);
        /// <summary>
        /// Returns an MVC FileContentResult, so the file bytes, content type and download name are
        /// all produced inside the service.
        /// </summary>
        FileContentResult GetPdfOrExcel(BatteryCalculatorInputConfig configuration);
        string GetBatteryDetails(int brandId, int panelVariantId);
        string SaveCalculationConfig(ExportImportProjectInfo<BatteryCalculatorInputConfig> config);
        /// <summary>
        /// Import takes a BatteryCalculatorDBConfig, which is a different type from the wrapper
        /// that save accepts.
        /// </summary>
        string ImportCalculationConfig(BatteryCalculatorDBConfig config);
        void DeleteCalculationBatteryCalculator(string calculationid, string serialno);
        string GetCableTypes();
        /// <summary>
        /// The loop-limit calculation has its own input model and result type, separate from
        /// ExecuteCalculations.
        /// </summary>
        LoopCalculationResult CalculateLoopLimits(LoopCalculatorViewModel loopInputConfig);
        List<BatteryStandard> GetBatteryStandards();
        List<string> GetDeviceFamily();
        List<string> GetLoopProtocols();
        string GetAuxiliaryDevices(int brandId, int panelVariantId, string protocol, string deviceFamily);
    }
}
