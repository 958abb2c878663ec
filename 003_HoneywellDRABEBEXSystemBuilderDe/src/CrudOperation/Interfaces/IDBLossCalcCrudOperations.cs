using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBLoss;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.DBLoss;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.ViewModels;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces
{
    /// <summary>
    /// Interface for DBLoss crud operations 
    /// </summary>
    public interface IDBLossCalcCrudOperations
    {
        /// <summary>
        /// This method is used to GetAmplifiers
        /// </summary>
        /// <param name="brandId">brand Id</param>
        /// <returns>List<AmplifierViewModel></returns>
        public List<AmplifierViewModel> GetAmplifiers(int brandId);

        /// <summary>
        /// This method is used to GetDeviceSetting
        /// </summary>
        /// <returns>List<DBLossDeviceSettingsViewModel></returns>
        public List<DBLossDeviceSettingsViewModel> GetDeviceSetting();

        /// <summary>
        /// This method is used to GetDeviceDBRating
        /// </summary>
        /// <param name="deviceType">deviceType</param>
        /// <param name="watts">watts</param>
        /// <param name="devicedBRating">devicedBRating</param>
        /// <returns>DBLossDeviceSettingDetails</returns>
        public DBLossDeviceSettingDetails GetDeviceDBRating(string deviceType, string watts, string devicedBRating);

        /// <summary>
        /// This method is used to get DBLossCalculations ViewModel
        /// </summary>
        /// <param name="projectId">projectId</param>
        /// <returns>List<CalculationViewModel></returns>
        public List<CalculationViewModel> GetDBLossCalculationsList(string projectId);

        /// <summary>
        /// This method is used to SaveDBLossCalculatorInputConfig
        /// </summary>
        /// <param name="config">config</param>
        /// <returns>SaveCalculationResultViewModel</returns>
        public SaveCalculationResultViewModel SaveDBLossCalculatorInputConfig(ExportImportProjectInfo<List<dBLossCalculationConfig>> config);

        /// <summary>
        /// This method is used to GetDBLossCalculatorInputConfig
        /// </summary>
        /// <param name="calculationId">calculationId</param>
        /// <returns>ExportImportProjectInfo<List<dBLossCalculationConfig>></returns>
        public ExportImportProjectInfo<List<dBLossCalculationConfig>> GetDBLossCalculatorInputConfig(string calculationId);

        /// <summary>
        /// This method is used to ImportDBLossCalculatorInputConfig
        /// </summary>
        /// <param name="dbConfig">dbConfig</param>
        /// <returns>string</returns>
        public string ImportDBLossCalculatorInputConfig(DBLossCalculatorDBConfig dbConfig);
        /// <summary>
        /// This method is used to DeleteDbLossCalculationConfig
        /// </summary>
        /// <param name="calculationid">calculationid</param>
        /// <param name="serialno">serialno</param>
        public void DeleteDbLossCalculationConfig(string calculationid, string serialno);
    }
}
