using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDrop;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDropCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDrop;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDrop.HotFireExport;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.ViewModels;
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces
{
    /// <summary>
    /// This is an interface for for various oprations related to voltage drop calculator 
    /// </summary>
    public interface IVoltageDropCrudOperations
    {
        /// <summary>
        /// This method is used to get PowerSupply Details
        /// </summary>
        /// <param name="brandId">brand Id</param>
        /// <returns>List<PowerSupplyViewModel></returns>
        public List<PowerSupplyViewModel> GetPowerSupplyDetails(int brandId);

        /// <summary>
        /// This method is used to get DeviceSetting
        /// </summary>
        /// <returns>List<DeviceSettingViewModel></returns>
        public List<DeviceSettingViewModel> GetDeviceSetting();

        /// <summary>
        /// This method is used to get VoltageDrop Calculations ViewModel
        /// </summary>
        /// <param name="projetId">projet Id</param>
        /// <returns>List<CalculationViewModel></returns>
        public List<CalculationViewModel> GetVoltageDropCalculationsList(string projetId);

        /// <summary>
        /// This method is used to get device setting current
        /// </summary>
        /// <param name="deviceType">device type</param>
        /// <param name="tone">tone</param>
        /// <param name="volume">volume</param>
        /// <param name="candela">candela</param>
        /// <param name="pattern">pattern</param>
        /// <param name="deviceCurrent">device current</param>
        /// <returns>DeviceDetailViewModel</returns>
        public DeviceDetailViewModel GetDeviceSettingCurrent(string deviceType,string tone, string volume, string candela, string pattern, string deviceCurrent);

        /// <summary>
        /// This method is used to get voltage drop calculation data for a project.
        /// </summary> 
        /// <param name="calculationId">calculation Id</param>
        /// <returns>ExportImportProjectInfo<List<VoltageDropCalculationConfig>></returns>
        public ExportImportProjectInfo<List<VoltageDropCalculationConfig>> GetVoltageDropInputConfig(string calculationId);

        /// <summary>
        /// This method is used to SaveVoltageDropInputConfig
        /// </summary>
        /// <param name="config">config</param>
        /// <returns>SaveCalculationResultViewModel</returns>
        public SaveCalculationResultViewModel SaveVoltageDropInputConfig(ExportImportProjectInfo<List<VoltageDropCalculationConfig>> config);
        /// <summary>
        /// Reads an uploaded HotFire file for the given project and returns its circuits and
        /// devices as view models for the voltage drop calculator.
        /// </summary>
        public List<CircuitAndDeviceViewModel> ImportHotFireProject(string projectId, IFormFile formFile);
        /// <summary>
        /// This method is used to ImportVoltageDropInputConfig
        /// </summary>
        /// <param name="config">config</param>
        /// <returns>string</returns>
        public string ImportVoltageDropInputConfig(VoltageDropCalculatorDBConfig config);
        /// <summary>
        /// This method is used to DeleteVoltageDropCalculationConfig
        /// </summary>
        /// <param name="calculationid">calculationid</param>
        /// <param name="serialno">serialno</param>
        public void DeleteVoltageDropCalculationConfig(string calculationid, string serialno);
        /// <summary>
        /// This method is used to to import HotFire Data in Voltage Drop Calculator Device Page
        /// </summary>
        /// <param name="projectId">project Id</param>
        /// <param name="powerSourceList">power source list</param>
        /// <returns>List<CircuitAndDeviceViewModel></returns>
        public List<CircuitAndDeviceViewModel> ImportHotFireData(string projectId, List<HotFirePowerSource> powerSourceList);
        /// <summary>
        /// Computes the rush current for a single circuit and returns the updated circuit view
        /// model.
        /// </summary>
        CircuitAndDeviceViewModel CalculateRushCurrent(CircuitAndDeviceViewModel config);
    }
}
