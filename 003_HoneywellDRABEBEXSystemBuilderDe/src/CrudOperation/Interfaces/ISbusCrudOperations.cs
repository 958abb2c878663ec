using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.SBUSCalculator;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces
{
    /// <summary>
    /// This is an interface for various operations related to Sbus
    /// </summary>
    public interface ISbusCrudOperations
    {
        /// <summary>
        /// This method is used to get panels
        /// </summary>
        /// <param name="brandId">Brand Id</param> 
        /// <returns>List<PanelOptionsViewModel></returns>
        List<PanelOptionsViewModel> GetPanels(int brandId);

        /// <summary>
        /// This method is used to get panel device details
        /// </summary>
        /// <param name="brandId">Brand Id</param> 
        /// <param name="panelVariantId">Panel Variant Id</param>
        /// <returns>PanelDeviceIDetails</returns>
        PanelDeviceIDetails GetPanelDeviceDetails(int brandId, int panelVariantId);

        /// <summary>
        /// This method is used to get the Sbus calculation list
        /// </summary>
        /// <param name="projectId">Project Id</param>
        /// <returns>The list of calculations</returns>
        List<CalculationViewModel> GetSbusCalculationList(string projectId);

        /// <summary>
        /// This method is used to save sbus calculation config
        /// </summary>
        /// <param name="inputConfig">Input Config</param> 
        /// <returns>SaveCalculationResultViewModel</returns>
        SaveCalculationResultViewModel SaveSbusCalculationConfig(ExportImportProjectInfo<SbusCalculatorInputConfig> inputConfig);

        /// <summary>
        /// This method is used to import sbus calculator input config
        /// </summary>
        /// <param name="config">Configuration file</param>
        /// <returns>Calculation Id</returns>
        string ImportCalculationConfig(SbusCalculatorDbConfig config);

        /// <summary>
        /// This method is used to extract calculation config
        /// </summary>
        /// <param name="calculationId">Calcualtion Id</param>
        /// <param name="serialNo">Serial Number</param>
        /// <returns>Export and Import configuration</returns>
        ExportImportProjectInfo<SbusCalculatorInputConfig> ExtractSbusCalculationConfig(string calculationId, string serialNo);

        /// <summary>
        /// This method is used to delete the calculation config.
        /// </summary>
        /// <param name="calculationId">Calcualtion ID</param>
        /// <param name="serialNo">Serial NUmber</param>
        void DeleteSbusCalculationConfig(string calculationId, string serialNo);
    }
}
