/*
 * Classifies a brand's estimation devices into three display lists, and saves, reads, lists,
 * imports and deletes estimation calculations for a project. A saved calculation is one record
 * with its own id and project id, holding a list of input variants, each told apart by SerialNo.
 * Saving either creates a record with a new GUID id or replaces the variant with the same SerialNo
 * in an existing record. Later reads and deletes find the record by that id and the variant by
 * SerialNo. The only shared state is the four repositories set in the constructor.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.EstimationTool;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.Estimation;
using System.Collections.Generic;
using System.Linq;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation
{
    /// <summary>
    /// Estimation Crud Operations
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EstimationCrudOperations : IEstimationCrudOperations
    {
        /// <summary>
        /// Source of per-brand calculator data: the brand name, the loop capacity and the device
        /// list used for classification.
        /// </summary>
        private IDataSheetRepository calculatorRepository;

        private IDeviceSettingRepository deviceSettingRepository;

        /// <summary>
        /// Store for saved calculation records; every save, read, list, import and delete in this
        /// class goes through it.
        /// </summary>
        private IDesignToolConfigRepository<EstimationCalculatorDBConfig> _estimationConfigRepository;

        /// <summary>
        /// Used only to look up brand names when building the calculation list.
        /// </summary>
        private IBrandRepository _brandRepository;

        /// <summary>
        /// Initializes a new instance of the estimation crud operations
        /// </summary>
        /// <param name="deviceSettingRepository"></param>
        /// <param name="calculatorRepository"></param>
        public EstimationCrudOperations(IDeviceSettingRepository deviceSettingRepository,
            IDataSheetRepository calculatorRepository, IDesignToolConfigRepository<EstimationCalculatorDBConfig> estimationConfigRepository, IBrandRepository brandRepository)
        {
            this.deviceSettingRepository = deviceSettingRepository;
            this.calculatorRepository = calculatorRepository;
            _estimationConfigRepository = estimationConfigRepository;
            _brandRepository = brandRepository;
        }

        /// <summary>
        /// Gets the Estimation Brand data.
        /// </summary>
        /// <param name="brandId">brand Id</param>
        /// <returns>Estimation Brand data view model</returns>
        public EstimationBrandData GetEstimationDeviceOptions(int brandId)
        {
            // One repository call supplies both the devices to classify and the brand name and
            // loop capacity copied onto the result below.
            var result = this.calculatorRepository.GetBrandCalculatorData<EstimationModuleData>(brandId, CalculatorType.Estimation);
            EstimationBrandData data = GetEstimationBrandData(result?.EstimationDevices);
            data.BrandName = result.BrandName;
            // BrandId is taken from the argument, not from the repository result.
            data.BrandId = brandId;
            data.LoopCapacity = result.LoopCapacity;
            return data;
        }

        /// <summary>
        /// Gets the estimation brand device classification.
        /// </summary>
        /// <param name="estimationModules">Estimation modules</param>
        /// <returns>Estimation brand data view model</returns>
        private static EstimationBrandData GetEstimationBrandData(List<EstimationDevice> estimationModules)
        {
            // Each list keeps devices whose DeviceCategory equals one of its keys, in the source
            // order. A device whose category matches none of the listed keys is left out of all
            // three lists.
            EstimationBrandData estimationBrandData = new EstimationBrandData();
            var listSensors = estimationModules.Where(x => x.DeviceCategory == Constants.SensorsKey || x.DeviceCategory == Constants.ModulesKey).ToList();
            var listNotifications = estimationModules.Where(x => x.DeviceCategory == Constants.StrobeKey || x.DeviceCategory == Constants.HornStrobeKey ||
            x.DeviceCategory == Constants.SpeakerKey || x.DeviceCategory == Constants.HornKey || x.DeviceCategory == Constants.SpeakerStrobeKey ||
            x.DeviceCategory == Constants.ChimeKey || x.DeviceCategory == Constants.ChimeStrobeKey || x.DeviceCategory == Constants.SounderKey).ToList();
            var listAnnunciators = estimationModules.Where(x => x.DeviceCategory == Constants.AnnuciatorsKey || x.DeviceCategory == Constants.PeripheralsKey || x.DeviceCategory == Constants.MicrophonesKey).ToList();
            estimationBrandData.ListSensors = listSensors;
            estimationBrandData.ListNotifications = listNotifications;
            estimationBrandData.ListAnnunciators = listAnnunciators;
            return estimationBrandData;
        }

        /// <summary>
        /// Get Panel Suggestion Rules for Estimation Tool
        /// </summary>
        /// <returns>The Panel Suggestion Rules</returns>
        public List<PanelSuggestionRulesEntity> GetPanelSuggestionRules()
        {
            List<PanelSuggestionRulesEntity> panelSuggestionRulesEntities = new List<PanelSuggestionRulesEntity>();
            // The repository's list is returned as it is, with no filtering or sorting.
            panelSuggestionRulesEntities = this.deviceSettingRepository.GetPanelSuggestionRules();
            return panelSuggestionRulesEntities;
        }

        /// <summary>
        /// Saves config data for estimation calculator
        /// </summary>
        /// <param name="config"></param>
        /// <returns>calculation Id</returns>
        public string SaveCalculationConfig(ExportImportProjectInfo<EstimationCalculationInputConfig> config)
        {
            EstimationCalculatorDBConfig eTCalculatorDBConfig = null;

            string projectId = config.ProjectId;

            var estimationData = config.ExportInputConfig;

            string calculationId = config.CalculationId;

            // A null or empty calculation id marks the first save, so a new record is created
            // instead of reading one.
            if (string.IsNullOrEmpty(calculationId))
            {
                eTCalculatorDBConfig = new EstimationCalculatorDBConfig();
                // This GUID string is the id returned to the caller, which must pass it back on
                // later saves, reads and deletes of this calculation.
                eTCalculatorDBConfig.Id = Guid.NewGuid().ToString();
                eTCalculatorDBConfig.ProjectId = projectId;

                eTCalculatorDBConfig.estimationCalculationInputConfigs = new List<EstimationCalculationInputConfig>()
                {
                    estimationData
                };

                this._estimationConfigRepository.Create(eTCalculatorDBConfig);
            }
            else
            {
                eTCalculatorDBConfig = _estimationConfigRepository.Read(calculationId);

                // The variant is replaced by removing the first entry with the same SerialNo and
                // then appending the new one, so it moves to the end. For example, serials 1, 2, 3
                // with 2 saved again become 1, 3, 2.
                var estimationConfigToremove = eTCalculatorDBConfig.estimationCalculationInputConfigs.FirstOrDefault(a => a.SerialNo == estimationData.SerialNo);
                if (estimationConfigToremove != null)
                {
                    eTCalculatorDBConfig.estimationCalculationInputConfigs.Remove(estimationConfigToremove);
                }
                eTCalculatorDBConfig.estimationCalculationInputConfigs.Add(estimationData);

                this._estimationConfigRepository.Update(eTCalculatorDBConfig);
            }

            // For an update this is the id of the record that was read, so the caller gets back
            // the calculation id it already holds.
            return eTCalculatorDBConfig.Id;
        }


        /// <summary>
        /// Gets calculation config data
        /// </summary>
        /// <param name="CalculationID"></param>
        /// <param name="serialNo"></param>
        /// <returns>calculation config</returns>
        public EstimationDataViewModel GetCalculationConfig(string CalculationID, string serialNo)
        {
            // Only the first variant whose SerialNo matches is used. If none matches, the caller
            // gets a view model with every field at its default.
            var estimationConfig = _estimationConfigRepository.Read(CalculationID).estimationCalculationInputConfigs.FirstOrDefault(a => a.SerialNo == serialNo);
            if (estimationConfig == null)
            {
                return new EstimationDataViewModel();
            }

            // Copies the stored variant's fields one by one, so a field added to the input config
            // is only returned if it is also added here.
            return new EstimationDataViewModel()
            {
                Sensors = estimationConfig?.Sensors,
                Notifications = estimationConfig.Notifications,
                Annunciators = estimationConfig.Annunciators,
                LoopCapacity = estimationConfig.LoopCapacity,
                BrandName = estimationConfig.BrandName,
                LoopSupported = estimationConfig.LoopSupported,
                loopCard = estimationConfig.loopCard,
                voiceController = estimationConfig.voiceController,
                BrandId = estimationConfig.BrandId,
                PowerSupply = estimationConfig.PowerSupply,
                AMPSize = estimationConfig.AMPSize,
                SerialNo = estimationConfig.SerialNo,
                EstimationName = estimationConfig.EstimationName
            };
        }

        /// <summary>
        /// Get calculation list for importing calculator data for each brand
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns>All calculations from brands</returns>
        public List<CalculationViewModel> GetEstimationCalculationList(string projectId)
        {
            var calculationViewModels = new List<CalculationViewModel>();

            // Reads every record stored under the tool name "Estimation", the enum member's name,
            // and then keeps only this project's records. If the repository returns null, the null
            // test below leaves the list empty.
            var calculations = this._estimationConfigRepository.ReadByToolName(CalculatorType.Estimation.ToString())?.Where(x => x.ProjectId == projectId).ToList();

            if (calculations != null && calculations.Any())
            {
                // Each variant is paired with its record and grouped by brand and record id. For
                // example, record A holding brand 1 serial a, brand 2 serial b and brand 1 serial
                // c gives two entries: (1, A, [a, c]) and (2, A, [b]). Both entries share
                // CalculationId A. Records with no variants are skipped.
                calculationViewModels = calculations
                    .Where(calculation => calculation.estimationCalculationInputConfigs != null && calculation.estimationCalculationInputConfigs.Any())
                    .SelectMany(calculation => calculation.estimationCalculationInputConfigs, (calculation, item) => new { calculation, item })
                    .GroupBy(a => new { a.item.BrandId, a.calculation.Id }, a => a.item)
                    .Select(g => new CalculationViewModel()
                    {
                        BrandId = g.Key.BrandId.ToString(),
                        BrandName = this._brandRepository.GetBrandName(g.Key.BrandId),
                        CalculationId = g.Key.Id,
                        CalculationVariants = g.Select(variant => new CalculationVariant()
                        {
                            SerialNo = variant.SerialNo,
                            VariantName = variant.EstimationName
                        }).ToList()
                    }).ToList();
            }

            return calculationViewModels;
        }

        public string ImportDBLossCalculatorInputConfig(EstimationCalculatorDBConfig dbConfig)
        {
            // Stores the given record unchanged, including its own Id, which is then returned.
            this._estimationConfigRepository.Create(dbConfig);
            return dbConfig.Id;
        }

        public void DeleteEstimationCalculationConfig(string calculationId, string serialNo)
        {
            var estimationConfig = _estimationConfigRepository.Read(calculationId);
            // Removes every variant with that SerialNo. The record is still updated, and kept,
            // when nothing matches or when its list ends up empty.
            estimationConfig.estimationCalculationInputConfigs.RemoveAll(a => a.SerialNo == serialNo);
            _estimationConfigRepository.Update(estimationConfig);
        }
    }
}
