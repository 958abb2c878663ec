using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Configurator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.ConfigCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.ConfigCalculator;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces
{
    /// <summary>
    /// Interface for Configurator crud operations 
    /// </summary>
    public interface IConfiguratorCalcCrudOperations
    {
        /// <summary>
        /// This method is used to Get Panel Data
        /// </summary>
        /// <param name="brandId">brand Id</param>
        /// <param name="panelVariant">panel Variant</param>
        /// <returns>ConfiguratorPanel</returns>
        public ConfiguratorPanel GetPanelData(int brandId, string panelVariant);

        /// <summary>
        /// This method is to Get Configurator Calculation List
        /// </summary>
        /// <param name="projectId">project Id</param> 
        /// <returns>List<CalculationViewModel></returns> 
        public List<CalculationViewModel> GetConfiguratorCalculationList(string projectId);

        /// <summary>
        /// This method is used to Get Configurator Input Config
        /// </summary>
        /// <param name="calculationId">calc Id</param>
        /// <returns>ExportImportProjectInfo<List<ConfiguratorInputConfig>></returns> 
        public ExportImportProjectInfo<List<ConfiguratorInputConfig>> GetConfiguratorInputConfig(string calculationId);

        /// <summary>
        /// This method is to Save Configurator Input Config
        /// </summary>
        /// <param name="config">Configurator Input Config</param>
        /// <returns>SaveCalculationResultViewModel</returns>

        public SaveCalculationResultViewModel SaveConfiguratorInputConfig(ExportImportProjectInfo<List<ConfiguratorInputConfig>> config);

        /// <summary>
        /// This method is to Get Panel Options
        /// </summary>
        /// <param name="brandId">brand Id</param> 
        /// <returns>List<PanelOptionsViewModel></returns> 
        public List<PanelOptionsViewModel> GetPanelOptions(int brandId);

        /// <summary>
        /// Removes a single configurator calculation, identified by its calculation id together
        /// with its serial number.
        /// </summary>
        public void DeleteCalculation(string calculationId, string serialNo);

        /// <summary>
        /// This method is used to ImportConfiguratorInputConfig
        /// </summary> 
        /// <param name="config">Export Configurator Config</param>
        /// <returns>CalculationId</returns>
        public string ImportConfiguratorInputConfig(ConfiguratorDBConfig config);

        /// <summary>
        /// This method is used to get input questions
        /// </summary> 
        /// <param name="brandId">brandId</param> 
        /// <param name="panel">panel</param> 
        /// <returns>List<InputQuestion></returns>
        List<InputQuestion> GetInputQuestions(int brandId, string panel);
    }
}
