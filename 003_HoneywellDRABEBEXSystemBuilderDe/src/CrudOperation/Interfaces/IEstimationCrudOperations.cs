using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.EstimationTool;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.Estimation;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces
{
    /// <summary>
    /// This is an interface for various operations related to Estimation Tool
    /// </summary>
    public interface IEstimationCrudOperations
    {

        /// <summary>
        /// This method is used to gets the brand specific panel device data
        /// </summary>
        /// <param name="brandId">brandId</param> 
        /// <returns>EstimationBrandData</returns>
        public EstimationBrandData GetEstimationDeviceOptions(int brandId);

        /// <summary> 
        /// This method gets for the device Panel suggestions rules data
        /// </summary>
        /// <returns>List<PanelSuggestionRulesEntity></returns>
        public List<PanelSuggestionRulesEntity> GetPanelSuggestionRules();

        /// <summary>
        /// This method is used to  SaveCalculationConfig
        /// </summary> 
        /// <param name="config">config</param>
        /// <returns>string</returns>
        public string SaveCalculationConfig(ExportImportProjectInfo<EstimationCalculationInputConfig> config);

        /// <summary>
        /// This method is used to GetCalculationConfig
        /// </summary>
        /// <param name="projectID">project ID</param>
        /// <param name="serialNo">serial No</param>
        /// <returns>EstimationDataViewModel</returns>
        public EstimationDataViewModel GetCalculationConfig(string projectID, string serialNo);

        /// <summary>
        /// This method is used to gets estimation calculation list
        /// </summary>
        /// <param name="projectId">projectId</param>
        /// <returns>List<CalculationViewModel></returns>
        public List<CalculationViewModel> GetEstimationCalculationList(string projectId);
        /// <summary>
        /// This method is used to import DBLoss Calculator InputConfig
        /// </summary>
        /// <param name="dbConfig">dbConfig</param>
        /// <returns>The calculation id</returns>
        public string ImportDBLossCalculatorInputConfig(EstimationCalculatorDBConfig dbConfig);

        /// <summary>
        /// This method is used to Delete Estimation Calculation Config
        /// </summary> 
        /// <param name="calculationid">Calculation Id</param>
        /// <param name="serialno">Serial No.</param>
        public void DeleteEstimationCalculationConfig(string calculationid, string serialno);
    }
}
