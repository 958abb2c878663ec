/*
 * The contract for SbusCalculatorService. Most methods return strings, including the calculation
 * list and the extracted configuration, whereas ExecuteCalculations returns a typed list of
 * SbusResultViewModel. A stored configuration is addressed by calculationId and serialNo.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.SBUSCalculator;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces
{
    /// <summary>
    /// SBUS bandwidth calculator service as the controller calls it.
    /// </summary>
    public interface ISBUSCalculatorService
    {
        /// <summary>
        /// Works out bandwidth for a single DeviceInputConfig against the panel given by brandId
        /// and panelVariantId, and returns the result as a string.
        /// </summary>
        string CalculateBandwidthPercentage(int brandId, int panelVariantId, DeviceInputConfig deviceInputConfig);
        List<SbusResultViewModel> ExecuteCalculations(SbusCalculatorInputConfig inputconfig);
        string GetPanelDeviceDetails(int brandId, int panelVariantId);
        string GetPanelOptions(int brandId);
        string GetSbusCalculationList(string projectId);
        string SaveSbusCalculationConfig(ExportImportProjectInfo<SbusCalculatorInputConfig> inputConfig);
        string ImportCalculationConfig(SbusCalculatorDbConfig config);
        string ExtractSbusCalculationConfig(string calculationId, string serialNo);
        void DeleteSbusCalculationConfig(string calculationId, string serialNo);
    }
}
