/*
 * Stores and reads SBUS calculator configurations for projects, and serves panel data from each
 * brand's calculator data sheet. The panel methods read that data sheet through the data-sheet
 * repository. The calculation methods read and write SbusCalculatorDbConfig records, each holding
 * a list of input entries that are matched by SerialNo. Saving first settles the entry's serial
 * number through the shared common operations, then either creates a record or replaces the
 * matching entry in an existing one. Listing flattens every record of a project and groups its
 * entries by brand for display.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.SBUSCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation
{
    public class SbusCrudOperations : ISbusCrudOperations
    {
        private readonly IDataSheetRepository calculatorDataRepository;
        private readonly IBrandRepository brandRepository;
        /// <summary>
        /// Holds the saved SBUS calculation records, while calculatorDataRepository supplies the
        /// read-only brand panel data.
        /// </summary>
        private readonly IDesignToolConfigRepository<SbusCalculatorDbConfig> sbusCalculatorRepository;
        private readonly ICommonCrudOperations _commonCrudOperations;
        public SbusCrudOperations(IBrandRepository brandRepository, IDataSheetRepository calculatorDataRepository, IDesignToolConfigRepository<SbusCalculatorDbConfig> sbusCalculatorRepository, ICommonCrudOperations commonCrudOperations)
        {
            this.calculatorDataRepository = calculatorDataRepository;
            this.brandRepository = brandRepository;
            this.sbusCalculatorRepository = sbusCalculatorRepository;
            _commonCrudOperations = commonCrudOperations;
        }
        /// <summary>
        /// Returns null when the brand has no SBUS data, no panel list or no panel with this
        /// variant id; otherwise it sets the brand's name on the matched panel entry before
        /// returning it.
        /// </summary>
        public PanelDeviceIDetails GetPanelDeviceDetails(int brandId, int panelVariantId)
        {
            SbusCalculatorData sbusCalculatorData = calculatorDataRepository.GetBrandCalculatorData<SbusCalculatorData>(brandId, CalculatorType.SBUS);
            var deviceDetails = sbusCalculatorData?.PanelDetails?.FirstOrDefault(a => a.PanelVariantId == panelVariantId);
            if (deviceDetails != null)
                deviceDetails.BrandName = sbusCalculatorData.BrandName;
            return deviceDetails;
        }

        /// <summary>
        /// Returns null, not an empty list, when the brand's SBUS data or its panel list is
        /// missing.
        /// </summary>
        public List<PanelOptionsViewModel> GetPanels(int brandId)
        {
            SbusCalculatorData sbusCalculatorData = calculatorDataRepository.GetBrandCalculatorData<SbusCalculatorData>(brandId, CalculatorType.SBUS);
            if (sbusCalculatorData == null)
            {
                return null;
            }
            var panelDetails = sbusCalculatorData.PanelDetails;
            if (panelDetails == null)
            {
                return null;
            }

            return panelDetails.Select(panel => new PanelOptionsViewModel()
            {
                PanelVariantId = panel.PanelVariantId,
                PanelVariantName = panel.PanelVariantName
            }).ToList();
        }

        public List<CalculationViewModel> GetSbusCalculationList(string projectId)
        {
            List<CalculationViewModel> calculationList = new List<CalculationViewModel>();
            // If ReadByToolName yields null, the null-conditional keeps configlist null and the
            // method returns the empty list created above.
            List<SbusCalculatorDbConfig> configlist = sbusCalculatorRepository.ReadByToolName(CalculatorType.SBUS.ToString())?.Where(x => x.ProjectId == projectId).ToList();
            if (configlist != null && configlist.Any())
            {
                // Each entry is paired with its record and grouped by (BrandId, record Id), so one
                // record holding entries for two brands yields two view models. Example: record A
                // with brand 1 serials 1 and 2 and brand 2 serial 3 gives brand 1 with variants 1,
                // 2 and brand 2 with variant 3. Brand names are looked up once per group.
                calculationList = configlist.Where(calculation => calculation.sbusCalculatorInputConfigs != null && calculation.sbusCalculatorInputConfigs.Any())
                .SelectMany(calculation => calculation.sbusCalculatorInputConfigs, (calculation, item) => new { calculation, item }).GroupBy(a => new { a.item.BrandId, a.calculation.Id }, a => a.item).Select(g => new CalculationViewModel()
                {
                    BrandId = g.Key.BrandId.ToString(),
                    BrandName = brandRepository.GetBrandName(g.Key.BrandId),
                    CalculationId = g.Key.Id,
                    CalculationVariants = g.Select(variant => new CalculationVariant()
                    {
                        SerialNo = variant.SerialNo,
                        VariantName = variant.PanelName
                    }).ToList()
                }).ToList();
            }
            return calculationList;
        }
        public SaveCalculationResultViewModel SaveSbusCalculationConfig(ExportImportProjectInfo<SbusCalculatorInputConfig> inputConfig)
        {
            string calculationId = inputConfig.CalculationId;
            // An empty CalculationId marks a new record; the same id, empty or not, is passed on
            // as scope when a serial number is requested.
            bool isNew = string.IsNullOrEmpty(calculationId);
            // The serial number must be final before storing, because the update branch below
            // finds the entry to replace by this SerialNo.
            SaveCalculationResultViewModel result = UpdateUniqueSerialNumber(inputConfig);
            SbusCalculatorDbConfig sbusCalculatorDbConfig;

            if (isNew)
            {
                sbusCalculatorDbConfig = new SbusCalculatorDbConfig()
                {
                    Id = Guid.NewGuid().ToString(),
                    ProjectId = inputConfig.ProjectId,
                    sbusCalculatorInputConfigs = new List<SbusCalculatorInputConfig>() { inputConfig.ExportInputConfig }
                };
                sbusCalculatorRepository.Create(sbusCalculatorDbConfig);
            }
            else
            {
                // The update branch assumes a record with this id exists and its entry list is not
                // null.
                sbusCalculatorDbConfig = sbusCalculatorRepository.Read(calculationId);
                // Only the first entry with the same serial is removed; the new entry is then
                // appended, so an edited entry moves to the end of the list.
                var existingConfig = sbusCalculatorDbConfig.sbusCalculatorInputConfigs.FirstOrDefault(a => a.SerialNo == inputConfig.ExportInputConfig.SerialNo);
                if (existingConfig != null)
                {
                    sbusCalculatorDbConfig.sbusCalculatorInputConfigs.Remove(existingConfig);
                }
                sbusCalculatorDbConfig.sbusCalculatorInputConfigs.Add(inputConfig.ExportInputConfig);
                sbusCalculatorRepository.Update(sbusCalculatorDbConfig);
            }
            // For a new record this carries the generated Guid back in the result.
            result.CalculationId = sbusCalculatorDbConfig.Id;
            return result;
        }

        /// <summary>
        /// Any incoming Id is overwritten with a fresh Guid, so an import always creates a new
        /// record rather than replacing one.
        /// </summary>
        public string ImportCalculationConfig(SbusCalculatorDbConfig config)
        {
            config.Id = Guid.NewGuid().ToString();
            sbusCalculatorRepository.Create(config);
            return config.Id;
        }

        public ExportImportProjectInfo<SbusCalculatorInputConfig> ExtractSbusCalculationConfig(string calculationId, string serialNo)
        {
            SbusCalculatorDbConfig sbusCalculatorDbConfig = sbusCalculatorRepository.Read(calculationId);
            ExportImportProjectInfo<SbusCalculatorInputConfig> exportInputConfig = new ExportImportProjectInfo<SbusCalculatorInputConfig>()
            {
                ProjectId = sbusCalculatorDbConfig.ProjectId,
                CalculationId = sbusCalculatorDbConfig.Id
            };
            // ExportInputConfig is left null when no entry has this serial, while both ids are
            // still returned.
            SbusCalculatorInputConfig sbusCalculatorInputConfig = sbusCalculatorDbConfig.sbusCalculatorInputConfigs.FirstOrDefault(a => a.SerialNo == serialNo);
            exportInputConfig.ExportInputConfig = sbusCalculatorInputConfig;
            return exportInputConfig;
        }

        public void DeleteSbusCalculationConfig(string calculationId, string serialNo)
        {
            SbusCalculatorDbConfig sbusCalculatorDbConfig = sbusCalculatorRepository.Read(calculationId);
            // RemoveAll drops every entry with this serial, not only the first, before the whole
            // record is written back.
            sbusCalculatorDbConfig.sbusCalculatorInputConfigs.RemoveAll(a => a.SerialNo == serialNo);
            sbusCalculatorRepository.Update(sbusCalculatorDbConfig);
        }

        /// <summary>
        /// Assigns a serial number to the entry in place when needed and reports the old and new
        /// values in the result.
        /// </summary>
        private SaveCalculationResultViewModel UpdateUniqueSerialNumber(ExportImportProjectInfo<SbusCalculatorInputConfig> config)
        {
            SaveCalculationResultViewModel result = new SaveCalculationResultViewModel();
            result.Ids = new List<SerialNoDetails>();
            List<int> serialNumberList = new List<int>();
            var inputConfig = config.ExportInputConfig;
            // With no entry to save, Ids stays an empty list.
            if (inputConfig != null)
            {
                var serialNoDetails = new SerialNoDetails();
                // A new serial is requested when the entry has none or when Refresh is set, one
                // number at a time (count 1).
                if (string.IsNullOrEmpty(inputConfig.SerialNo) || config.Refresh)
                    {
                        List<string> serialNumberNewList = this._commonCrudOperations.GetUniqueSerialNumberList(CalculatorType.SBUS, config.ProjectId, config.CalculationId, serialNumberList, 1);
                        // If the common operations return no number, both serial fields stay null
                        // and the entry keeps its current SerialNo.
                        if (serialNumberNewList != null && serialNumberNewList.Count() > 0)
                        {
                            // OldSerialNo keeps the previous value, which is null or empty for a
                            // new entry, next to the one assigned.
                            serialNoDetails.OldSerialNo = inputConfig.SerialNo;
                            serialNoDetails.NewSerialNo = serialNumberNewList[0];
                            inputConfig.SerialNo = serialNumberNewList[0];
                            serialNumberList.Add(CommonHelper.ToInt32(serialNumberNewList[0]));
                        }
                    }
                else
                {
                    // A kept serial is reported as both old and new, so the result has the same
                    // shape either way.
                    serialNoDetails.OldSerialNo = serialNoDetails.NewSerialNo = inputConfig.SerialNo;
                }
                // The details are added even when no new number was obtained.
                result.Ids.Add(serialNoDetails);
            }
            return result;
        }
    }
}
