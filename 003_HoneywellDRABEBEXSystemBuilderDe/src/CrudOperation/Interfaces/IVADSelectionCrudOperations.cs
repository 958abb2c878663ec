using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VADSelectionCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VADSelectionCalculator;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces
{
    /// <summary>
    /// Data access for visual alarm device selection: brand device data, the saved calculation
    /// list, and save, import, extract and delete of input configurations.
    /// </summary>
    public interface IVADSelectionCrudOperations
    {
        /// <summary>
        /// This method is used to get the devices data of a brand
        /// </summary>
        /// <param name="brandId">Brand Id</param> 
        /// <param name="calculatorType">Calculator TYpe</param>
        /// <returns>List<DeviceInfo></returns>
        List<DeviceInfo> GetBrandCalculatorData(int brandId, CalculatorType calculatorType);

        /// <summary>
        /// This method is used to get the VAD calculation list
        /// </summary>
        /// <param name="projectId">Project Id</param>
        /// <returns>The list of calculations</returns>
        List<CalculationViewModel> GetVADSelectionList(string projectId);

        /// <summary>
        /// This method is used to save VAD Calculator Input Conifg
        /// </summary>
        /// <param name="inputConfig">inputConfig</param> 
        /// <returns>SaveCalculationResultViewModel</returns>
        SaveCalculationResultViewModel SaveVADSelectionInputConfig(ExportImportProjectInfo<VADSelectionInputConfig> inputConfig);
        /// <summary>
        /// This method is used to import VAD selection input config
        /// </summary>
        /// <param name="config">Configuration file</param>
        /// <returns>Calculation Id</returns>
        string ImportCalculationConfig(VADSelectionDBConfig config);

        /// <summary>
        /// This method is used to extract calculation config
        /// </summary>
        /// <param name="calculationId">Calcualtion Id</param>
        /// <param name="serialNo">Serial Number</param>
        /// <returns>Export and Import configuration</returns>
        ExportImportProjectInfo<VADSelectionInputConfig> ExtractVADSelectionInputConfig(string calculationId, string serialNo);

        /// <summary>
        /// This method is used to delete the calculation config.
        /// </summary>
        /// <param name="calculationId">Calcualtion ID</param>
        /// <param name="serialNo">Serial NUmber</param>
        void DeleteVADSelectionInputConfig(string calculationId, string serialNo);
    }
}
