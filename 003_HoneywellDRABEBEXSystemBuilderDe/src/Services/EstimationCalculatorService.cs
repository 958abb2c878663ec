/*
 * Runs the estimation calculator and stores its configurations. Input view models are copied into
 * calculation configs and passed to an EstimationCalcStrategy that the constructor builds. The
 * result is copied field by field and, for reports, grouped into summaries and serialized to JSON.
 * ExecuteCalculations and GetReportForConfiguration follow the same path: EnhanceInputConfig, then
 * the strategy, then EnhanceCalculationOutput. Save and import get calculation ids and serial
 * numbers from the common crud operations before handing data to the estimation crud operations;
 * list, load, device-option and delete calls pass straight through.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.EstimationTool;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.Estimation;
using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services {
    /// <summary>
    /// Coverage tools leave this class out of their measurements. It owns one calculation strategy,
    /// created once per instance and used by both calculation paths.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EstimationCalculatorService : IEstimationCalculatorService {
        private readonly IEstimationCrudOperations estimationCrudOperations;
        /// <summary>
        /// Assigned only in the constructor and not injected, so every instance always uses an
        /// EstimationCalcStrategy.
        /// </summary>
        private IBaseCalculationStrategy calculationStrategy;
        private readonly ICommonCrudOperations commonCrudOperations;

        public EstimationCalculatorService(IEstimationCrudOperations estimationCrudOperations, ICommonCrudOperations commonCrudOperations) {
            this.estimationCrudOperations = estimationCrudOperations;
            // The strategy is built from the field set on the line above. If these two lines are
            // swapped, it is built from a field that is still null.
            this.calculationStrategy = new EstimationCalcStrategy(this.estimationCrudOperations);
            this.commonCrudOperations = commonCrudOperations;
        }

        /// <summary>
        /// Save Calculation data.
        /// </summary>
        /// <param name="config">calculationInputConfig</param>
        /// <returns>calculation Id</returns>
        public string SaveCalculationConfig(ExportImportProjectInfo<EstimationDataViewModel> config) {
            // Only the properties listed here carry over from the incoming export config into the
            // stored input.
            EstimationCalculationInputConfig calculationInput = new EstimationCalculationInputConfig {
                SerialNo = config.ExportInputConfig.SerialNo,
                EstimationName = config.ExportInputConfig.EstimationName,
                Sensors = config.ExportInputConfig.Sensors,
                Notifications = config.ExportInputConfig.Notifications,
                Annunciators = config.ExportInputConfig.Annunciators,
                LoopCapacity = config.ExportInputConfig.LoopCapacity,
                BrandName = config.ExportInputConfig.BrandName,
                LoopSupported = config.ExportInputConfig.LoopSupported,
                loopCard = config.ExportInputConfig.loopCard,
                voiceController = config.ExportInputConfig.voiceController,
                BrandId = config.ExportInputConfig.BrandId,
                PowerSupply = config.ExportInputConfig.PowerSupply,
                AMPSize = config.ExportInputConfig.AMPSize,
            };

            ExportImportProjectInfo<EstimationCalculationInputConfig> calculationModuleConfig = new ExportImportProjectInfo<EstimationCalculationInputConfig>();
            calculationModuleConfig.ExportInputConfig = calculationInput;
            // The calculation id is looked up by project, brand and the Estimation calculator
            // type. It is fetched before the serial number because the serial lookup is scoped by
            // it.
            string Id = this.commonCrudOperations.GetCalculationId(config.ProjectId, config.ExportInputConfig.BrandId, CalculatorType.Estimation);
            calculationModuleConfig.CalculationId = Id;
            // A null or empty serial asks for one new serial, with no exclusion list and a count
            // of 1, and takes the first entry. A serial supplied by the caller is kept as is.
            if (string.IsNullOrEmpty(calculationInput.SerialNo))
            {
                calculationInput.SerialNo = this.commonCrudOperations.GetUniqueSerialNumberList(CalculatorType.Estimation, config.ProjectId, Id, null, 1)[0];
            }
            calculationModuleConfig.ProjectId = config.ProjectId;
            // The caller receives whatever the crud save returns, serialized to JSON.
            return JsonConvert.SerializeObject(this.estimationCrudOperations.SaveCalculationConfig(calculationModuleConfig));
        }
        /// <summary>
        /// To get Estimation Calculation List
        /// </summary>
        /// <returns>List of Estimation Calculation</returns>
        public List<CalculationViewModel> GetEstimationCalculationList(string projectId) {
            return this.estimationCrudOperations.GetEstimationCalculationList(projectId);
        }

        /// <summary>
        /// To get calculation config saved.
        /// </summary>
        /// <returns>calculation configuration</returns>
        public EstimationDataViewModel GetCalculationConfig(string CalculationID, string serialNo) {
            return this.estimationCrudOperations.GetCalculationConfig(CalculationID, serialNo);
        }
        /// <summary>
        /// ExeCute calculation to get Result
        /// </summary>
        public EstimationCalculationResult ExecuteCalculations(EstimationDataViewModel config) {
            // Device counts and panel options are repackaged as the CalculationConfig base type
            // that the strategy accepts.
            CalculationConfig inputConfigToCalculate = this.EnhanceInputConfig(config);
            // The strategy returns a base result, which is cast to the estimation result type.
            EstimationCalculationResult calculationResult = this.calculationStrategy.ExecuteCalculation(inputConfigToCalculate) as EstimationCalculationResult;
            // The caller gets a fresh copy of the result, not the object the strategy produced.
            return this.EnhanceCalculationOutput(calculationResult);
        }

        /// <summary>
        /// Execute and Get Report for the configuration
        /// </summary>
        /// <param name="configuration">input configuration</param>
        /// <returns>report in JSON format</returns>
        public string GetReportForConfiguration(EstimationDataViewModel configuration) {
            // Same three steps as ExecuteCalculations; only the final report step differs.
            CalculationConfig inputConfigToCalculate = this.EnhanceInputConfig(configuration);
            EstimationCalculationResult overallResult = this.calculationStrategy.ExecuteCalculation(inputConfigToCalculate) as EstimationCalculationResult;
            EstimationCalculationResult calculationResult = this.EnhanceCalculationOutput(overallResult);
            // The report combines the calculated totals with the raw device lists from the input
            // configuration.
            return this.GetReportResponseJson(calculationResult, configuration);
        }
        /// <summary>
        /// Export report Json from the configuration and overall result for report
        /// </summary>
        /// <param name="calculationResult">calculation output config</param>
        /// <param name="config">calculation input config</param>
        /// <returns>report response JSON</returns>
        private string GetReportResponseJson(EstimationCalculationResult calculationResult, EstimationDataViewModel config) {
            // SLC and ILI_MB are mapped to TotalSlC and TotalILIMB. The other totals keep their
            // meaning under report names.
            SensorsAndModulesSummary sensorsAndModulesSummary = new SensorsAndModulesSummary {
                TotalSensors =  calculationResult.totalSensors,
                TotalModules = calculationResult.totalModules,
                TotalSlC = calculationResult.SLC,
                TotalILIMB = calculationResult.ILI_MB
            };
            // Strobe, speaker, horn and combination counts sit alongside circuit, booster,
            // amplifier and controller totals in one notification section.
            NotificationSummary notificationSummary = new NotificationSummary {
                TotalStrobes = calculationResult.totalStrobes,
                TotalSpeakers = calculationResult.totalSpeakers,
                TotalHorns = calculationResult.totalHorns,
                TotalSounders = calculationResult.totalSounders,
                TotalChimes = calculationResult.totalChimes,
                TotalSpeakerCircuits = calculationResult.speakerCircuits,
                TotalNacCircuits = calculationResult.nacCircuits,
                TotalBoosters = calculationResult.boosters,
                TotalSpeakerStrobe = calculationResult.totalSpeakerStrobe,
                TotalChimesStrobe = calculationResult.totalChimesStrobe,
                TotalHornStrobe = calculationResult.totalHornStrobe,
                TotalAmplifier = calculationResult.totalAmplifier,
                VoiceControllers = calculationResult.voiceControllers,
                PMB = calculationResult.PMB
            };
            AnnuciatorsAndMiscSummary annuciatorsAndMiscSummary = new AnnuciatorsAndMiscSummary {
                TotalAnnuciators = calculationResult.totalAnnunciators,
                TotalMicrophones = calculationResult.totalMicrophones,
                TotalPeripherals = calculationResult.totalPeripherals
            };
            // Only the suggested panel from the result goes into the panel section.
            PanelInformationForEstimation panelInformation = new PanelInformationForEstimation {
                PanelType = calculationResult.suggestedPanel
            };
            // The device lists are taken from the input, so the report shows exactly what the user
            // entered next to the computed totals.
            EstimationPanelData estimationDeviceData = new EstimationPanelData() {
                Sensors = config.Sensors,
                Notification = config.Notifications,
                Annuciators = config.Annunciators,
            };
            EstimationCalculatorReportResponse estimationCalculatorReportResponse = new EstimationCalculatorReportResponse {
                sensorsAndModulesSummary = sensorsAndModulesSummary,
                notificationSummary = notificationSummary,
                annuciatorsAndMiscSummary = annuciatorsAndMiscSummary,
                panelInformationForEstimation = panelInformation,
                estimationDeviceData = estimationDeviceData,

            };
            // All five sections are serialized together as a single JSON object.
            return JsonConvert.SerializeObject(estimationCalculatorReportResponse);
        }
        /// <summary>
        /// Enhance calculation result to DRABEBEX requirement output
        /// </summary>
        /// <param name="overallResult">calculation output</param>        
        private EstimationCalculationResult EnhanceCalculationOutput(
            EstimationCalculationResult overallResult) {
            // The result is copied one property at a time, and only the properties named here
            // reach callers. A new field added to EstimationCalculationResult stays hidden until
            // it is copied here too.
            return new EstimationCalculationResult {
                totalSensors = overallResult.totalSensors,
                totalModules = overallResult.totalModules,
                totalStrobes = overallResult.totalStrobes,
                totalHorns = overallResult.totalHorns,
                totalChimes = overallResult.totalChimes,
                totalSounders = overallResult.totalSounders,
                speakerCircuits = overallResult.speakerCircuits,
                totalSpeakers = overallResult.totalSpeakers,
                totalAnnunciators = overallResult.totalAnnunciators,
                totalMicrophones = overallResult.totalMicrophones,
                totalPeripherals = overallResult.totalPeripherals,
                ILI_MB = overallResult.ILI_MB,
                totalChimesStrobe = overallResult.totalChimesStrobe,
                totalHornStrobe = overallResult.totalHornStrobe,
                totalSpeakerStrobe = overallResult.totalSpeakerStrobe,
                totalAmplifier = overallResult.totalAmplifier,
                PMB = overallResult.PMB,
                voiceControllers = overallResult.voiceControllers,
                nacCircuits = overallResult.nacCircuits,
                boosters = overallResult.boosters,
                suggestedPanel = overallResult.suggestedPanel,
                SLC = overallResult.SLC
            };
        }
        /// <summary>
        /// Enhance the input config and assign the devices to prepare the input config
        /// </summary>
        /// <param name="config">configuration with device counts</param>        
        /// <returns>EstimationCalculationConfig</returns>
        private CalculationConfig EnhanceInputConfig(EstimationDataViewModel config) {
            // AMPSize becomes ampSize and PowerSupply becomes powerSupplySelected. Serial number
            // and estimation name are not passed to the calculation.
            return new EstimationCalculationConfig {
                BrandId = config.BrandId,
                BrandName = config.BrandName,
                LoopCapacity = config.LoopCapacity,
                LoopSupported = config.LoopSupported,
                loopCard = config.loopCard,
                Sensors = config.Sensors,
                Notifications = config.Notifications,
                Annunciators = config.Annunciators,
                ampSize = config.AMPSize,
                powerSupplySelected = config.PowerSupply
            };
        }

        /// <summary>
        /// To Get Estimation Device Options.
        /// </summary>
        /// <param name="brandId">brand id</param>
        /// <returns> estimation device options </returns>
        public string GetEstimationDeviceOptions(int brandId) {
            // The device options for the given brand are returned as a JSON string.
            return JsonConvert.SerializeObject(this.estimationCrudOperations.GetEstimationDeviceOptions(brandId));
        }

        /// <summary>
        ///  To Import DbLoss Calculator Input config.
        /// </summary>
        /// <param name="dbConfig">dbConfig</param>
        /// <returns>success</returns>
        public string ImportDBLossCalculatorInputConfig(EstimationCalculatorDBConfig dbConfig) {
            // Collects the serials handed out so far in this import, so each later request is
            // given the earlier ones.
            List<int> estimationCalculatorSerialNumberList = new List<int>();
            // A new GUID always replaces any id already on the incoming config. Every serial
            // lookup below is scoped to this new id.
            dbConfig.Id = Guid.NewGuid().ToString();
            foreach (EstimationCalculationInputConfig configData in dbConfig.estimationCalculationInputConfigs) {
                // One serial is requested per config, in list order. The serials already handed
                // out in this loop are passed to the request.
                string serialNumer = this.commonCrudOperations.GetUniqueSerialNumberList(
                    CalculatorType.Estimation, dbConfig.ProjectId, dbConfig.Id,
                    estimationCalculatorSerialNumberList, 1)[0];
                // The integer form goes into the list passed to the next request, and the string
                // form is stored on the config.
                estimationCalculatorSerialNumberList.Add(CommonHelper.ToInt32(serialNumer));
                configData.SerialNo = serialNumer;
            }
            // Saving happens only after every config in the import has a serial.
            return this.estimationCrudOperations.ImportDBLossCalculatorInputConfig(dbConfig);
        }

        /// <summary>
        /// Removes one saved estimation, identified by its calculation id and serial number.
        /// </summary>
        public void DeleteCalculationEstimationCalculator(string calculationid, string serialno) {
            this.estimationCrudOperations.DeleteEstimationCalculationConfig(calculationid, serialno);
        }
    }
}
