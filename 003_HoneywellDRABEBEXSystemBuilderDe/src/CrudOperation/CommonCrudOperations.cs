/*
 * Answers the tool-suite screens' shared queries: which calculator tools and brands to offer,
 * whether a brand id is accessible, which zero-padded serial numbers are free, and which
 * calculations a project holds, and it deletes those calculations. Brand data comes from the brand
 * repository. The accessible brand list comes from a REST endpoint named in configuration.
 * Calculations live as raw documents in the design tool config repository;
 * GetCompleteDesignToolDataForProject and GetCompleteEstimationToolDataForProject turn them into
 * typed configs, and the two dashboard methods flatten those into one row per input.
 * GetToolsDataByProjectId merges both row sets, and GetCalculationId and DeleteProject work from
 * that merged list. The class keeps no state of its own beyond the dependencies injected in the
 * constructor.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.ConfigCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Configurator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBLoss;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VADSelectionCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDrop;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDropCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.EstimationTool;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Couchbase.Extensions;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VADSelectionCalculator;
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Microsoft.Extensions.Configuration;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.SBUSCalculator;
using System.Text.Json;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation
{
	/// <summary>
	/// Represents commmon crud operations
	/// </summary>
	public class CommonCrudOperations : ICommonCrudOperations
    {
        #region Private fields
        /// <summary>
        /// Brand rows each carry a CalculatorType, so one brand appears once per tool it supports;
        /// this repository also holds brand master data and resolves brand names for dashboard
        /// rows.
        /// </summary>
        private IBrandRepository brandRepository;
        /// <summary>
        /// Used only by GetWireDetails, which passes the wire master details straight through.
        /// </summary>
        private IDeviceSettingRepository deviceSettingRepository;
        /// <summary>
        /// Supplies the DRABEBEXToolSuite section read in CheckAccessForBrand, and is handed to
        /// every RestApiClientWrapper that method creates.
        /// </summary>
        private IConfiguration configuration;
        /// <summary>
        /// Holds per-project calculation documents, which it reads by project, by tool and project,
        /// or as one named property, and deletes by calculation id.
        /// </summary>
        private IDesignToolConfigRepository<DesignToolDBConfig> _designToolConfigRepository;
        /// <summary>
        /// Written to only when GetCalculationId fails to pick a single calculation id.
        /// </summary>
        private ILogger logger;
        /// <summary>
        /// Initializes a new instance of the <see cref="CommonCrudOperations"/> class
        /// </summary>
        /// <param name="brandRepository">The Brand repository</param>
        /// <param name="deviceSettingRepository">The Device Setting Repository</param>
        /// <param name="configuration">The Configuration</param>
        /// <param name="designToolConfigRepository">The Design Tool Config Repository</param>
        /// <param name="logger">The Logger</param>
        public CommonCrudOperations(IBrandRepository brandRepository,
                                    IDeviceSettingRepository deviceSettingRepository,
                                    IConfiguration configuration,
                                    IDesignToolConfigRepository<DesignToolDBConfig> designToolConfigRepository,
                                    ILogger logger)
        {
            this.brandRepository = brandRepository;
            this.deviceSettingRepository = deviceSettingRepository;
            this.configuration = configuration;
            _designToolConfigRepository = designToolConfigRepository;
            this.logger = logger;
        }
        #endregion
        #region Public methods

        /// <summary>
        /// Gets the design tool list
        /// </summary>
        /// <returns>Model contains list of tools</returns>
        public List<string> GetDesignToolsList()
        {
            // The result comes from the calculator types of brand rows, kept only for the five
            // design calculators. Each type name appears once, in the order it is first met.
            List<string> designToolDetails = new List<string>();
            // These two tool names have no brand rows behind them, so they are appended by hand in
            // the fallback branch below.
            string soundPressureLossToolName = "soundPressureLoss";
            string strobeToolName = "Strobe";
            // To get UKNotifier tools list
            var notifierBrands = brandRepository.GetAllBrands();
            // A row counts only when both the brand name literal and id 13 match. A row with the
            // right name but another id falls through to the all-brands branch.
            var NotifierEN = notifierBrands.Where(x => x.BrandName == "Notifier EN" && x.BrandId == 13).Select(x => x).ToList();
            if (NotifierEN.Count > 0)
            {
                // Example: matched rows of type VoltageDrop, Battery, Battery and Estimation give
                // ["VoltageDrop", "Battery"]. Estimation is dropped by the filter and the repeated
                // Battery by Distinct.
                designToolDetails = NotifierEN.
                                            Where(a => a.CalculatorType == CalculatorType.VoltageDrop ||
                                            a.CalculatorType == CalculatorType.Battery || a.CalculatorType == CalculatorType.dBLoss ||
                                            a.CalculatorType == CalculatorType.SBUS || a.CalculatorType == CalculatorType.VAD).Select(a => a.CalculatorType.ToString()).Distinct().ToList();
            }
            else
            {
                // With no matching rows, every brand's design calculator types are used instead.
                // When the repository returns no brands at all, the list starts empty.
                if (notifierBrands.Any())
                {
                    designToolDetails = notifierBrands.
                                                   Where(a => a.CalculatorType == CalculatorType.VoltageDrop ||
                                                   a.CalculatorType == CalculatorType.Battery || a.CalculatorType == CalculatorType.dBLoss ||
                                                   a.CalculatorType == CalculatorType.SBUS || a.CalculatorType == CalculatorType.VAD
                                                   ).Select(a => a.CalculatorType.ToString()).Distinct().ToList();
                }
                    // These run in the fallback branch whether or not any brands exist. An empty
                    // brand list therefore still yields ["soundPressureLoss", "Strobe"]. The
                    // matched-brand branch above never adds them.
                    designToolDetails.Add(soundPressureLossToolName);
                    designToolDetails.Add(strobeToolName);
            }
            return designToolDetails;
        }
        /// <summary>
        /// To get the EsdTool List
        /// </summary>
        /// <returns></returns>
        public List<string> GetEstimationToolsList()
        {
            // Same selection as GetDesignToolsList, limited to the Estimation and Configurator
            // types and with no hand-added names. When there are no brands at all, the result is
            // an empty list.
            List<string> designToolDetails = new List<string>();
            // To get UKNotifier tools list
            var notifierBrands = brandRepository.GetAllBrands();
            var NotifierEN = notifierBrands.Where(x => x.BrandName == "Notifier EN" && x.BrandId == 13).Select(x => x).ToList();
            if (NotifierEN.Count > 0)
            {
                designToolDetails = NotifierEN.
                                            Where(a => a.CalculatorType == CalculatorType.Estimation ||
                                            a.CalculatorType == CalculatorType.Configurator
                                            ).Select(a => a.CalculatorType.ToString()).Distinct().ToList();
            }
            else if (notifierBrands.Any())
            {
                designToolDetails = notifierBrands.
                                               Where(a => a.CalculatorType == CalculatorType.Estimation ||
                                                          a.CalculatorType == CalculatorType.Configurator
                                                          ).Select(a => a.CalculatorType.ToString()).Distinct().ToList();
            }
            return designToolDetails;
        }

        /// <summary>
        /// Gets the brands
        /// </summary>
        /// <param name="toolName">The Esd Tool Id</param>
        /// <param name="FatBrandNames">FatBrandNames</param>
        /// <returns>Model contains list of brands</returns>
        public List<BrandViewModel> GetBrands(string toolName, List<string> FatBrandNames)
        {
            // A brand is kept when its row belongs to the calculator named by toolName and either
            // its name is mapped from one of the given FAT brand names or it is one of the default
            // brands.
            List<Brand> brands = brandRepository.GetAllBrands();
            // Master data rows link a FAT brand name to the brand name used on brand rows. Only
            // rows whose FAT name is in FatBrandNames are read.
            List<BrandMasterData> brandMasterData = brandRepository.ReadMasterBrandDataBy(x => FatBrandNames.Contains(x.FATBrandName)).ToList();
            List<string> filteredBrands = new List<string>();
            foreach (var FATBrand in brandMasterData)
            {
                filteredBrands.Add(FATBrand.BrandMasterName);
            }
            // The default-name checks upper-case the brand name before comparing it with the
            // constants, so they ignore case. The check against filteredBrands is an exact,
            // case-sensitive match.
            brands = brands.FindAll(x => x.CalculatorType == CommonUtility.CommonHelper.GetCalculatorType(toolName) && (filteredBrands.Contains(x.BrandName) || x.BrandName.ToUpper() == Constants.FLDefaultBrandName || x.BrandName.ToUpper() == Constants.SKDefaultBrandName || x.BrandName.ToUpper() == Constants.HPPDefaultBrandName || x.BrandName.ToUpper() == Constants.MorleyDefaultName)).Distinct().ToList();
            List<BrandViewModel> brandViewModels = new List<BrandViewModel>();
            foreach (var brand in brands)
            {
                // The numeric brand id is sent as a string in Id, and the brand name goes in
                // Value.
                brandViewModels.Add(new BrandViewModel { Id = brand.BrandId.ToString(), Value = brand.BrandName });
            }
            //To show KAC brand in VAD selection tool
            if (toolName.ToUpper() == CalculatorType.VAD.ToString().ToUpper())
            {
                // The entry is added after filtering and does not depend on brand data. For a VAD
                // toolName in any letter case, it therefore always comes last in the list.
                brandViewModels.Add(new BrandViewModel { Id = "14", Value = "KAC" });
            }
            return brandViewModels;
        }

        /// <summary>
        /// Gets the wires
        /// </summary>
        /// <returns>Model contains list of Wire</returns>
        public WireDetails GetWireDetails()
        {
            // Pass-through with no filtering or caching here.
            return this.deviceSettingRepository.GetWireMasterDetails();
        }

        /// <summary>
        /// Checks if there is access for a brand
        /// </summary>
        /// <param name="brandId">Brand id</param>
        /// <returns>True if has access else false</returns>
        public bool CheckAccessForBrand(int brandId)
        {
            // The base address of the service that lists the caller's FAT brand names is read from
            // DRABEBEXToolSuite:DrabebexConfigToolGetEsdBrands.
            var DrabebexConfigToolGetEsdBrands = configuration.GetSection("DRABEBEXToolSuite").GetValue<string>("DrabebexConfigToolGetEsdBrands");
            RestApiClientWrapper restApiClientWrapper = new RestApiClientWrapper(configuration);
            restApiClientWrapper.SetBaseAddress(DrabebexConfigToolGetEsdBrands);
            // The GET goes to the base address itself (empty relative path), and its body is read
            // as a list of strings. A new client is built on every call.
            var FATBrandNames=restApiClientWrapper.Get<List<string>>(string.Empty);
            List<BrandMasterData> brandMasterDatas = brandRepository.ReadBrandMasterData();
            List<BrandMasterData> brandMasterData = new List<BrandMasterData>();
            // If either of these two FAT names is returned, only brands mapped from the returned
            // names count. Otherwise three default brands are allowed as well, with an
            // upper-cased, case-insensitive name match.
            if (FATBrandNames.Contains(Constants.FikeFATName) || FATBrandNames.Contains(Constants.TrigaFATName))
            {
                brandMasterData = brandMasterDatas.FindAll(x => FATBrandNames.Contains(x.FATBrandName)).Distinct().ToList();
            }
            else
            {
                brandMasterData = brandMasterDatas.FindAll(x => FATBrandNames.Contains(x.FATBrandName) || x.BrandMasterName.ToUpper() == Constants.FLDefaultBrandName || x.BrandMasterName.ToUpper() == Constants.SKDefaultBrandName || x.BrandMasterName.ToUpper() == Constants.HPPDefaultBrandName).Distinct().ToList();
            }
            // Access is granted when any allowed master row has a BrandMasterId equal to brandId.
            // If no row matches, or the allowed list is empty, the result is false.
            return brandMasterData.Any(brand => brand.BrandMasterId == brandId);
        }

        /// <summary>
        /// Gets unique serial number
        /// </summary>
        /// <param name="calculator">Calculator type</param>
        /// <param name="projectId">Project id</param>
        /// <param name="calculationId">calculation id</param>
        /// <param name="existingIdList">existing id</param>
        /// <param name="uniqueIdCount">unique id count</param>
        /// <returns>Model contains unique id</returns>
        public List<string> GetUniqueSerialNumberList(CalculatorType calculator, string projectId, string calculationId, List<int> existingIdList, int uniqueIdCount)
        {
            // When the caller passes a list, the numbers found in the store are appended to that
            // same list, so the caller sees them afterwards.
            List<int> uniqueIdColln = existingIdList ?? new List<int>();
            // Stored numbers are taken into account only when both ids are given. Otherwise only
            // existingIdList is considered.
            if (!string.IsNullOrEmpty(projectId) && !string.IsNullOrEmpty(calculationId))
            {
                var anotherUniqueNoList = GetExistingSerialNumbersInTool(calculator, projectId, calculationId);
                if (anotherUniqueNoList != null && anotherUniqueNoList.Any())
                {
                    uniqueIdColln.AddRange(anotherUniqueNoList);
                }
            }
             // CommonHelper receives every taken number and the count wanted. Each number it
             // returns is padded to at least three digits: 7 becomes "007", 42 becomes "042", and
             // 1234 stays "1234".
             return CommonHelper.GetUniqueSerialNumberList(uniqueIdColln, uniqueIdCount).Select(a => a.ToString().PadLeft(3, '0')).ToList();
        }

        /// <summary>
        /// Gets the calculatation list in project for pre-existing projects
        /// </summary>
        /// <param name="projectId">Project id</param>
        /// <param name="calculatorType">Calculator type</param>
        /// <returns>List of calculation names in project.</returns>
        public List<string> GetExistingCalculationNamesInProject(string projectId, CalculatorType calculatorType)
        {
            string parameterName = string.Empty;
            // All of the project's documents for this tool are loaded; the switch below picks
            // which field holds each calculation's display name.
            IEnumerable<IDictionary<string, object>> relatedCalculations = _designToolConfigRepository.ReadByToolAndProject(projectId, calculatorType.ToString());
            List<string> existingCalcNames = new List<string>();
            // Each calculator stores its name under a different key. SBUS, VAD and any other type
            // match no case, so parameterName stays string.Empty.
            switch (calculatorType)
            {
                case CalculatorType.Battery:
                    parameterName = "PanelName";
                    break;
                case CalculatorType.Configurator:
                    parameterName = "PanelVariantUniqueName";
                    break;
                case CalculatorType.dBLoss:
                    parameterName = "AmplifierName";
                    break;
                case CalculatorType.Estimation:
                    parameterName = "EstimationName";
                    break;
                case CalculatorType.VoltageDrop:
                    parameterName = "PowerSourceName";
                    break;
            }

            if (relatedCalculations.Any())
            {
                // Documents that lack the key are skipped rather than failing. Each found value is
                // turned into text with ToString.
                existingCalcNames = relatedCalculations.Where(item => item.ContainsKey(parameterName)).Select(item => item[parameterName].ToString()).ToList();
            }
            return existingCalcNames;
        }
        /// <summary>
        /// Gets existing serial numbers
        /// </summary>
        /// <param name="calculator">Calculator type</param>
        /// <param name="projectId">Project id</param>
        /// <param name="calculationId">calculation id</param>
        /// <returns>Model contains existing serial numbers</returns>
        private List<int> GetExistingSerialNumbersInTool(CalculatorType calculator, string projectId, string calculationId)
        {
            List<int> anotherUniqueNo = null;
            // Reads only the SerialNo property of this tool's records for the project, narrowed by
            // calculationId through the repository call.
            IEnumerable<object> propertyValues = _designToolConfigRepository.ReadSpecificPropertyValues("SerialNo", calculator.ToString(), projectId, calculationId);
            if (propertyValues != null && propertyValues.Any())
            {
                // A null SerialNo counts as 0. Any other value is parsed as an int, and text that
                // is not a whole number makes int.Parse throw. If nothing is found, the method
                // returns null rather than an empty list, and the caller checks for that.
                anotherUniqueNo = propertyValues.Select(a => (a == null) ? 0 : int.Parse(a.ToString())).ToList();
            }
            return anotherUniqueNo;
        }

        /// <summary>
        /// Gets the Design Tools Dashboard Data.
        /// </summary>
        /// <returns>List of ToolSuiteProjectViewModel.</returns>
        public List<ToolSuiteProjectViewModel> GetDesignToolsDashboardData(string projectId)
        {
            // Builds one dashboard row per input config inside each design calculation, so a
            // calculation with three inputs gives three rows that share one CalculationId.
            List<ToolSuiteProjectViewModel> projectToolsData = new List<ToolSuiteProjectViewModel>();
            var DesignTooldbConfig = GetCompleteDesignToolDataForProject(projectId);
            foreach (var dt in DesignTooldbConfig)
            {
                // Enum.Parse is case-sensitive and throws for a name that is not a CalculatorType
                // member, which ends the whole call.
                object toolParseResult = Enum.Parse(typeof(CalculatorType), dt.ToolName);
                ToolSuiteProjectViewModel designTool = new ToolSuiteProjectViewModel();
                if (toolParseResult is CalculatorType)
                {
                    switch ((CalculatorType)toolParseResult)
                    {
                        case CalculatorType.Battery:
                            // The `as` cast relies on GetCompleteDesignToolDataForProject having
                            // built a BatteryCalculatorDBConfig for every Battery tool name.
                            var ctx = dt as Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator.BatteryCalculatorDBConfig;
                            foreach (var batteryCalculatorInputConfig in ctx.batteryCalculatorInputConfigs)
                            {
                                designTool = new ToolSuiteProjectViewModel();
                                designTool.BrandId = batteryCalculatorInputConfig.BrandId;
                                // Each row's brand name is looked up in the repository one call at
                                // a time.
                                designTool.BrandName = brandRepository.GetBrandName(batteryCalculatorInputConfig.BrandId);
                                designTool.CalculationId = ctx.Id;
                                designTool.ToolName = ctx.ToolName;
                                designTool.Parameters = new List<KeyValuePair<string, string>>();
                                // Each row carries one display parameter. Battery rows send the
                                // panel variant under "PanelVariant".
                                designTool.Parameters.Add(new KeyValuePair<string, string>("PanelVariant", batteryCalculatorInputConfig.PanelVariant));
                                projectToolsData.Add(designTool);
                            }
                            break;
                        case CalculatorType.dBLoss:
                            var dbctx = dt as Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBCalculator.DBLossCalculatorDBConfig;
                            foreach (var dbCalcInputConfig in dbctx.dBLossCalculationConfigs)
                            {
                                designTool = new ToolSuiteProjectViewModel();
                                designTool.BrandId = dbCalcInputConfig.BrandId;
                                designTool.BrandName = brandRepository.GetBrandName(dbCalcInputConfig.BrandId);
                                designTool.CalculationId = dbctx.Id;
                                designTool.ToolName = dbctx.ToolName;
                                designTool.Parameters = new List<KeyValuePair<string, string>>();
                                // dB loss rows use the amplifier name as their display parameter.
                                designTool.Parameters.Add(new KeyValuePair<string, string>("AmplifierName", dbCalcInputConfig.AmplifierName));
                                projectToolsData.Add(designTool);
                            }
                            break;
                        case CalculatorType.VoltageDrop:
                            var vdctx = dt as VoltageDropCalculatorDBConfig;
                            foreach (VoltageDropCalculationConfig voltageDropInputConfig in vdctx.voltageDropCalculationConfigs)
                            {
                                designTool = new ToolSuiteProjectViewModel();
                                designTool.BrandId = voltageDropInputConfig.BrandId;
                                designTool.BrandName = brandRepository.GetBrandName(voltageDropInputConfig.BrandId);
                                designTool.CalculationId = vdctx.Id;
                                designTool.ToolName = vdctx.ToolName;
                                designTool.Parameters = new List<KeyValuePair<string, string>>();
                                // Voltage drop rows use the power source name as their display
                                // parameter.
                                designTool.Parameters.Add(new KeyValuePair<string, string>("PowerSourceName", voltageDropInputConfig.PowerSourceName));
                                projectToolsData.Add(designTool);
                            }
                            break;
                        case CalculatorType.SBUS:
                            var sbusctx = dt as SbusCalculatorDbConfig;
                            foreach (var sbusCalculatorInputConfig in sbusctx.sbusCalculatorInputConfigs)
                            {
                                designTool = new ToolSuiteProjectViewModel();
                                designTool.BrandId = sbusCalculatorInputConfig.BrandId;
                                designTool.BrandName = brandRepository.GetBrandName(sbusCalculatorInputConfig.BrandId);
                                designTool.CalculationId = sbusctx.Id;
                                designTool.ToolName = sbusctx.ToolName;
                                designTool.Parameters = new List<KeyValuePair<string, string>>();
                                // SBUS rows place their PanelName under the "PanelVariant" key,
                                // the same key Battery rows use.
                                designTool.Parameters.Add(new KeyValuePair<string, string>("PanelVariant", sbusCalculatorInputConfig.PanelName));
                                projectToolsData.Add(designTool);
                            }
                            break;
                        case CalculatorType.VAD:
                            var vadctx = dt as VADSelectionDBConfig;
                            foreach (VADSelectionInputConfig vADSelectionInputConfig in vadctx.VADSelectionInputConfigs)
                            {
                                designTool = new ToolSuiteProjectViewModel();
                                designTool.BrandId = vADSelectionInputConfig.BrandId;
                                designTool.BrandName = brandRepository.GetBrandName(vADSelectionInputConfig.BrandId);
                                designTool.CalculationId = vadctx.Id;
                                designTool.ToolName = vadctx.ToolName;
                                designTool.Parameters = new List<KeyValuePair<string, string>>();
                                // VAD rows place their PanelName under the "Name" key.
                                designTool.Parameters.Add(new KeyValuePair<string, string>("Name", vADSelectionInputConfig.PanelName));
                                projectToolsData.Add(designTool);
                            }
                            break;
                    }
                }
            }
            return projectToolsData;
        }

        /// <summary>
        /// Gets the Estimation Tools Dashboard Data
        /// </summary>
        /// <returns>List of ToolSuiteProjectViewModel.</returns>
        public List<ToolSuiteProjectViewModel> GetEstimationToolsDashboardData(string projectId)
        {
            // Same flattening as GetDesignToolsDashboardData, applied to Estimation and
            // Configurator calculations: one row per input config, and every row keeps its
            // document's Id.
            List<ToolSuiteProjectViewModel> projectToolsData = new List<ToolSuiteProjectViewModel>();
            var EstimationtooldbConfig = GetCompleteEstimationToolDataForProject(projectId);
            foreach (var et in EstimationtooldbConfig)
            {
                object toolParseResult = Enum.Parse(typeof(CalculatorType), et.ToolName);
                ToolSuiteProjectViewModel estimationTool = new ToolSuiteProjectViewModel();
                if (toolParseResult is CalculatorType)
                {
                    switch ((CalculatorType)toolParseResult)
                    {
                        case CalculatorType.Estimation:
                            var ctx = et as EstimationCalculatorDBConfig;
                            foreach (var estimationCalculationInputConfig in ctx.estimationCalculationInputConfigs)
                            {
                                estimationTool = new ToolSuiteProjectViewModel();
                                estimationTool.BrandId = estimationCalculationInputConfig.BrandId;
                                // The brand name is looked up from the id just stored on the row.
                                estimationTool.BrandName = brandRepository.GetBrandName(estimationTool.BrandId);
                                estimationTool.CalculationId = ctx.Id;
                                estimationTool.ToolName = ctx.ToolName;
                                estimationTool.Parameters = new List<KeyValuePair<string, string>>();
                                estimationTool.Parameters.Add(new KeyValuePair<string, string>("EstimationName", estimationCalculationInputConfig.EstimationName));
                                projectToolsData.Add(estimationTool);
                            }
                            break;
                        case CalculatorType.Configurator:
                            var cctx = et as ConfiguratorDBConfig;
                            foreach (var configuratorInputConfig in cctx.configuratorImportConfigs)
                            {
                                estimationTool = new ToolSuiteProjectViewModel();
                                // Configurator inputs store BrandId as text, so it is parsed here.
                                // Text that is not a whole number throws.
                                estimationTool.BrandId = int.Parse(configuratorInputConfig.BrandId);
                                estimationTool.BrandName = brandRepository.GetBrandName(estimationTool.BrandId);
                                estimationTool.CalculationId = cctx.Id;
                                estimationTool.ToolName = cctx.ToolName;
                                estimationTool.Parameters = new List<KeyValuePair<string, string>>();
                                // Configurator rows send PanelVariantName under the "PanelVariant"
                                // key.
                                estimationTool.Parameters.Add(new KeyValuePair<string, string>("PanelVariant", configuratorInputConfig.PanelVariantName));
                                projectToolsData.Add(estimationTool);
                            }
                            break;
                    }
                }
            }
            return projectToolsData;
        }
        /// <summary>
        /// Gets calculation DB data for a project
        /// </summary>
        /// <param name="projectId">The project id</param>
        /// <returns>list of DesignToolDBConfig</returns>
        public List<DesignToolDBConfig> GetCompleteDesignToolDataForProject(string projectId)
        {
            // Every project document is read. Only the five design calculator types are turned
            // into typed configs here, and the estimation types are left to
            // GetCompleteEstimationToolDataForProject.
            List<DesignToolDBConfig> designToolDBConfigs = new List<DesignToolDBConfig>();
          
            IEnumerable<IDictionary<string, object>> docCol = _designToolConfigRepository.ReadByProjectId(projectId);
            foreach (var node in docCol)
            {
                // Documents without a ToolName, or without an Entity below, are skipped silently.
                // A ToolName that is not a CalculatorType member makes Enum.Parse throw instead.
                if (node.TryGetValue("ToolName", out object toolname))
                {
                    object toolParseResult = Enum.Parse(typeof(CalculatorType), toolname.ToString());
                    if (node.ContainsKey("Entity"))
                    {
                        DesignToolDBConfig toolEntity = null;
                        if (toolParseResult is CalculatorType)
                        {
                            switch ((CalculatorType)toolParseResult)
                            {
                                case CalculatorType.Battery:
                                    // The stored Entity is turned into a dictionary and then
                                    // mapped onto the config class matching the tool name.
                                    toolEntity = ((Dictionary<string, dynamic>)node["Entity"].ToDictionary()
                                       ).ToObject<BatteryCalculatorDBConfig>();
                                    break;

                                case CalculatorType.VoltageDrop:
                                    toolEntity = ((Dictionary<string, dynamic>)node["Entity"].ToDictionary()
                                      ).ToObject<VoltageDropCalculatorDBConfig>();
                                    break;

                                case CalculatorType.dBLoss:
                                    toolEntity = ((Dictionary<string, dynamic>)node["Entity"].ToDictionary()
                                     ).ToObject<DBLossCalculatorDBConfig>();
                                    break;

                                case CalculatorType.SBUS:
                                    toolEntity = ((Dictionary<string, dynamic>)node["Entity"].ToDictionary()
                                     ).ToObject<SbusCalculatorDbConfig>();
                                    break;

                                case CalculatorType.VAD:
                                    toolEntity = ((Dictionary<string, dynamic>)node["Entity"].ToDictionary()
                                   ).ToObject<VADSelectionDBConfig>();
                                    break;

                            }
                        }

                        // For Estimation, Configurator or any other type, no case runs and
                        // toolEntity stays null, so the document is left out.
                        if (toolEntity != null)
                        {
                            designToolDBConfigs.Add(toolEntity);
                        }
                    }
                }
            }
            return designToolDBConfigs;
        }

        /// <summary>
        /// Gets calculation DB data for a project
        /// </summary>
        /// <param name="projectId">The project id</param>
        /// <returns>list of DesignToolDBConfig</returns>
        public List<DesignToolDBConfig> GetCompleteEstimationToolDataForProject(string projectId)
        {
            List<DesignToolDBConfig> designToolDBConfigs = new List<DesignToolDBConfig>();
            List<IDictionary<string, dynamic>> couchBaseDocs = new List<IDictionary<string, dynamic>>();
            // Reads the same project documents as GetCompleteDesignToolDataForProject, but keeps
            // only Estimation and Configurator entities.
            IEnumerable<IDictionary<string, object>> docCol = _designToolConfigRepository.ReadByProjectId(projectId);
            foreach (var node in docCol)
            {
                if (node.TryGetValue("ToolName", out object toolname))
                {
                    object toolParseResult = Enum.Parse(typeof(CalculatorType), toolname.ToString());
                    if (node.ContainsKey("Entity"))
                    {
                        DesignToolDBConfig toolEntity = null;
                        if (toolParseResult is CalculatorType)
                        {
                            switch ((CalculatorType)toolParseResult)
                            {
                                case CalculatorType.Estimation:
                                    toolEntity = ((Dictionary<string, dynamic>)node["Entity"].ToDictionary()
                                      ).ToObject<EstimationCalculatorDBConfig>();
                                    break;

                                case CalculatorType.Configurator:
                                    toolEntity = ((Dictionary<string, dynamic>)node["Entity"].ToDictionary()
                                      ).ToObject<ConfiguratorDBConfig>();
                                    break;

                            }
                        }

                        // Design calculator documents fall through the switch with a null entity
                        // and are skipped here.
                        if (toolEntity != null)
                        {
                            designToolDBConfigs.Add(toolEntity);
                        }
                    }
                }
            }
            return designToolDBConfigs;
        }

        /// <summary>
        /// Gets the project calculation data
        /// </summary>
        /// <param name="projectId">The project id</param>
        /// <returns>The Tool suite project view model</returns>      
        private List<ToolSuiteProjectViewModel> GetToolsDataByProjectId(string projectId)
        {
            // The result lists design rows first, then estimation rows. The project's documents
            // are read once for each of the two dashboard calls.
            List<ToolSuiteProjectViewModel> projectToolsData = new List<ToolSuiteProjectViewModel>();
            List<ToolSuiteProjectViewModel> designTool = GetDesignToolsDashboardData(projectId);
            List<ToolSuiteProjectViewModel> estimationTool = GetEstimationToolsDashboardData(projectId);
            projectToolsData.AddRange(designTool);
            projectToolsData.AddRange(estimationTool);
            return projectToolsData;
        }

        /// <summary>
        /// To get CalculationId
        /// </summary>
        /// <param name="projectId">Project Id</param>
        /// <param name="brandId">Brand Id</param>
        /// <param name="calculatorType">Design/ESD Tool</param>
        public string GetCalculationId(string projectId, int brandId, CalculatorType calculatorType)
        {
            // An empty string is returned when the project has no rows, when no row matches, or
            // when the match is ambiguous.
            string calculationId = "";
            try
            {
                // getting the unique calculation id to delete record.
                List<ToolSuiteProjectViewModel> toolDataList = GetToolsDataByProjectId(projectId);
                if (toolDataList != null && toolDataList.Any())
                {
                    // Rows are matched on tool name and brand id, and their calculation ids are
                    // reduced to distinct values. Example: two Battery rows from one calculation
                    // give a single id. Two rows from different calculations give two ids, and
                    // SingleOrDefault then throws.
                    var uniqueToolDataList = toolDataList.Where((toolData) => toolData.ToolName == calculatorType.ToString() && toolData.BrandId == brandId).Select(toolData => toolData.CalculationId).Distinct().SingleOrDefault();
                    calculationId = string.IsNullOrEmpty(uniqueToolDataList) ? "" : uniqueToolDataList;
                }
            }
            catch (System.Exception)
            {
                // That exception lands here. The ambiguity is logged with the project and brand
                // ids, and the empty default is returned.
                logger.Error($"Multiple calculation records records found for {projectId} and  {brandId}", 478, "GetCalculationId");
            }
            return calculationId;
        }

        /// <summary>
        /// To delete the calculation and related details.
        /// </summary>
        /// <param name="calculationId">calculationId</param>
        public void DeleteCalculation(string calculationId)
        {
             // Removes the single stored document with this id.
             this._designToolConfigRepository.Delete(calculationId);
        }
        /// <summary>
        /// To delete the existing project or calculation
        /// </summary>
        /// <param name="ProjectId"></param>
        public void DeleteProject(string ProjectId)
        {
            // Only calculations that parse into a known config type show up in this list, and only
            // those are deleted. A calculation with several input configs appears once per input,
            // so each id is deleted once.
            List<ToolSuiteProjectViewModel> toolDataList = GetToolsDataByProjectId(ProjectId);
            // Example: a calculation listed as three rows, one per input, yields its id once, so
            // Delete runs once for it.
            foreach (var calculationId in toolDataList.Select(toolData => toolData.CalculationId).Distinct())
            {
                this._designToolConfigRepository.Delete(calculationId);
            }
        }

        #endregion

    }
}
