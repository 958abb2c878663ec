using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.ViewModels;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation
{
    /// <summary>
    /// Interface for Battery Calc Crud Operations 
    /// </summary>
    public interface IBatteryCalcCrudOperations
    {
        /// <summary>
        /// This method is used to GetPanelOptions
        /// </summary>
        /// <param name="brandId">brand Id</param>
        /// <returns>List<PanelOptionsViewModel></returns>
        public List<PanelOptionsViewModel> GetPanelOptions(int brandId);

        /// <summary>
        /// This method is used to get Battery Requirements
        /// </summary>
        /// <returns>Battery Requirements as a json string</returns>
        public string GetBatteryRequirements();

        /// <summary>
        /// This method is used to GetModules And Devices
        /// </summary>
        /// <param name="brandId">brand Id</param> 
        /// <param name="panelVariantId">panel Variant Id</param>
        /// <returns>List<DeviceAndModuleViewModel></returns>
        public List<DeviceAndModuleViewModel> GetModulesAndDevices(int brandId, int panelVariantId, string protocol = null, string deviceFamily = null);

        /// <summary>
        /// This method is used to GetPanelModules
        /// </summary>
        /// <param name="brandId">brand Id</param> 
        /// <param name="panelVariantId">panel Variant Id</param>
        /// <returns> List<PanelAndModuleViewModel></returns>
        public List<PanelAndModuleViewModel> GetPanelModules(int brandId, int panelVariantId);

        /// <summary>
        /// This method i used to GetModules And Devices
        /// </summary>
        /// <param name="brandId">brand Id</param> 
        /// <param name="panelVariant">panel Variant</param> 
        /// <param name="isWorstCaseScenario">is Worst Case Scenario</param>
        /// <returns>List<DeviceAndModuleViewModel></returns>
        public List<DeviceAndModuleViewModel> GetModulesAndDevices(int brandId, string panelVariant, bool isWorstCaseScenario);

        /// <summary>
        /// This method is used to GetPanelModules
        /// </summary>
        /// <param name="brandId">brand Id</param> 
        /// <param name="panelVariant">panel Variant</param>
        /// <returns> List<PanelAndModuleViewModel></returns>
        public List<PanelAndModuleViewModel> GetPanelModules(int brandId, string panelVariant);

        /// <summary>
        /// This method is used to get battery sizes
        /// </summary>
        /// <returns>BatteryDetails</returns>
        public BatteryDetails GetBatterySizes();

        /// <summary>
        /// This method is used to GetBatteryDetails
        /// </summary>
        /// <param name="brandId">brand Id</param> 
        /// <param name="panleVariantId">panle Variant Id</param>
        /// <returns>BatteryDetailsViewModel</returns>
        public BatteryDetailsViewModel GetBatteryDetails(int brandId, int panleVariantId);

        /// <summary>
        /// This method is used to get Calculation List
        /// </summary>
        /// <param name="projectId">project Id</param>
        /// <returns>List<CalculationViewModel></returns>
        public List<CalculationViewModel> GetBatteryCalculationList(string projectId);

        /// <summary>
        /// This method is used to GetBatteryCalculatorData
        /// </summary>
        /// <param name="brandId">brand Id</param> 
        /// <returns>BatteryCalculatorData</returns>
        public BatteryCalculatorData GetBatteryCalculatorData(int brandId);

        /// <summary>
        /// This method is used to get BatteryBox details
        /// </summary> 
        /// <param name="BrandId">BrandId</param> 
        /// <param name="SuggestedBattery">SuggestedBattery</param> 
        /// <returns>string</returns>
        public string GetBatteryBoxDetails(int BrandId, BatterySizes SuggestedBattery);
        /// <summary>
        /// This method is used to SaveBatteryCalculationConfig
        /// </summary>
        /// <param name="panelAndProjectInfo">panelAndProjectInfo</param> 
        /// <returns>(string, string)</returns>
        public (string, string) SaveBatteryCalculationConfig(ExportImportProjectInfo<BatteryCalculatorInputConfig> panelAndProjectInfo);

        /// <summary>
        /// This method is used to ExtractBatteryCalculationConfig
        /// </summary>
        /// <param name="calculationId">calculationId</param>
        /// <param name="serialNo">serialNo</param>
        /// <returns>ExportImportProjectInfo<BatteryCalculatorInputConfig>></returns>
        public ExportImportProjectInfo<BatteryCalculatorInputConfig> ExtractBatteryCalculationConfig(string calculationId, string serialNo);

        /// <summary>
        /// This method is used to ImportCalculationConfig
        /// </summary>
        /// <param name="config">config</param>
        /// <returns>string</returns>
        public string ImportCalculationConfig(BatteryCalculatorDBConfig config);
        
        /// <summary>
        /// This method is used to DeleteBatteryCalculationConfig
        /// </summary>
        /// <param name="calculationid">calculationid</param>
        /// <param name="serialno">serialno</param>
        public void DeleteBatteryCalculationConfig(string calculationid, string serialno);
        
        /// <summary>
        /// This method is used to Get LoopCard
        /// </summary>
        /// <param name="brandId">BrandId</param> 
        /// <param name="panelVariantId">PanelVarientId</param> 
        /// <param name="NoOfLoops">NoOfLoops</param> 
        /// <returns>LoopCardEntity</returns>
        public LoopCardEntity GetLoopCard(int brandId,int panelVariantId,int NoOfLoops);
        /// <summary>
        /// Master data lookups for battery standards, cable types, panel electrical basics and
        /// validation settings. None of them take a brand filter.
        /// </summary>
        public List<BatteryStandard> GetBatteryStandards();
        public CableType[] GetCableTypes();
        public PanelElectricalBasics[] GetPanelBasics();
        public DAL.Repositories.ValidationSettings GetValidationSettings();
        /// <summary>
        /// Has the same optional protocol and device family filters as GetModulesAndDevices with a
        /// panel variant id. Leaving both null means no filter is passed.
        /// </summary>
        public List<DeviceAndModuleViewModel> GetAuxiliaryDevices(int brandId, int panelVariantId, string protocol = null, string deviceFamily = null);
    }
}
