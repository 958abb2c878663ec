/*
 * Stores and retrieves VAD selection calculations through a config repository. Each calculation is
 * one record holding a list of input configs keyed by serial number. Saving first settles the
 * input's serial number in UpdateUniqueSerialNumber, then either creates a record with a fresh
 * GUID id or rewrites the existing record with the matching entry replaced. Listing flattens a
 * project's records into one view model per brand and calculation, while delete and extract read a
 * record by calculation id and act on entries matched by serial number.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VADSelectionCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces;
using System.Collections.Generic;
using System.Linq;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VADSelectionCalculator;
using System;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation
{
    public class VADSelectionCrudOperations : IVADSelectionCrudOperations
    {
        private readonly IDataSheetRepository _datasheetRepository;
        private readonly IBrandRepository _brandRepository;
        private readonly IDesignToolConfigRepository<VADSelectionDBConfig> _VADSelectionRepository;
        private readonly ICommonCrudOperations _commonCrudOperations;
        public VADSelectionCrudOperations(IDataSheetRepository datasheetRepository, IBrandRepository brandRepository, IDesignToolConfigRepository<VADSelectionDBConfig> VADSelectionRepository, ICommonCrudOperations commonCrudOperations)
        {
            _datasheetRepository = datasheetRepository;
            _commonCrudOperations = commonCrudOperations;
            _brandRepository = brandRepository;
            _VADSelectionRepository = VADSelectionRepository;
        }
        public void DeleteVADSelectionInputConfig(string calculationId, string serialNo)
        {
            // Every entry with the given serial number is removed and the whole record is written
            // back, so the update runs even when nothing matched.
            var ventilationConfigFile = _VADSelectionRepository.Read(calculationId);
            ventilationConfigFile.VADSelectionInputConfigs.RemoveAll(a => a.SerialNo == serialNo);
            _VADSelectionRepository.Update(ventilationConfigFile);
        }

        public ExportImportProjectInfo<VADSelectionInputConfig> ExtractVADSelectionInputConfig(string calculationId, string serialNo)
        {
            ExportImportProjectInfo<VADSelectionInputConfig> exportImportVAD = new ExportImportProjectInfo<VADSelectionInputConfig>();
            var VADSelectionConfig = _VADSelectionRepository.Read(calculationId);
            exportImportVAD.ProjectId = VADSelectionConfig.ProjectId;
            exportImportVAD.CalculationId = VADSelectionConfig.Id;
            // When no entry has this serial number the export config is null, but the project and
            // calculation ids are still filled from the record.
            VADSelectionInputConfig inputConfig = VADSelectionConfig.VADSelectionInputConfigs.FirstOrDefault(a => a.SerialNo == serialNo);
            exportImportVAD.ExportInputConfig = inputConfig;
            return exportImportVAD;
        }

        public List<DeviceInfo> GetBrandCalculatorData(int brandId, CalculatorType calculatorType)
        {
            // Only the device list is returned from the brand's datasheet, read as
            // VADCalculatorData for the given calculator type.
            return _datasheetRepository.GetBrandCalculatorData<VADCalculatorData>(brandId, calculatorType).DeviceInfoList;
        }

        public List<CalculationViewModel> GetVADSelectionList(string projectId)
        {
            var result = new List<CalculationViewModel>();
            // The null-conditional yields null when the repository returns null; otherwise only
            // this project's VAD records remain.
            var calculations = _VADSelectionRepository.ReadByToolName(CalculatorType.VAD.ToString())?
                    .Where(x => x.ProjectId == projectId)
                    .ToList();
            // A null or empty set of calculations leaves the result as an empty list rather than
            // null.
            if (calculations != null && calculations.Any())
            {
                result = calculations
                    .Where(calculation => calculation.VADSelectionInputConfigs != null && calculation.VADSelectionInputConfigs.Any())
                    .SelectMany(calculation => calculation.VADSelectionInputConfigs, (calculation, item) => new { calculation, item })
                   .GroupBy(a => new { a.item.BrandId, a.calculation.Id }, a => a.item)
                    .Select(g => new CalculationViewModel
                    {
                        BrandId = g.Key.BrandId.ToString(),
                        BrandName = _brandRepository.GetBrandName(g.Key.BrandId),
                        CalculationId = g.Key.Id,
                        CalculationVariants = g.Select(variant => new CalculationVariant
                        {
                            SerialNo = variant.SerialNo,
                            VariantName = variant.PanelName
                        }).ToList()
                    }).ToList();
            }
            return result;
        }
        public string ImportCalculationConfig(VADSelectionDBConfig config)
        {
            // The imported record gets a newly generated id in place of whatever id it carried, so
            // it is stored as a separate calculation.
            config.Id = Guid.NewGuid().ToString();
            _VADSelectionRepository.Create(config);
            return config.Id;
        }
        public SaveCalculationResultViewModel SaveVADSelectionInputConfig(ExportImportProjectInfo<VADSelectionInputConfig> inputConfig)
        {
            var calculationId = inputConfig.CalculationId;
            // A null or empty calculation id is what marks the save as a new record.
            bool isNewCalculation = string.IsNullOrEmpty(calculationId);
            // The serial number is settled before either branch so that the stored entry already
            // carries it.
            SaveCalculationResultViewModel resultResponse = UpdateUniqueSerialNumber(inputConfig);
            VADSelectionDBConfig configItem;
            if (isNewCalculation)
            {
                configItem = new VADSelectionDBConfig()
                {
                    Id = Guid.NewGuid().ToString(),
                    ProjectId = inputConfig.ProjectId,
                    VADSelectionInputConfigs = new List<VADSelectionInputConfig> { inputConfig.ExportInputConfig }
                };
                _VADSelectionRepository.Create(configItem);
                
            }
            else
            {
                configItem = _VADSelectionRepository.Read(calculationId);
                // An entry with the same serial number is replaced: the old one is removed and the
                // new one is appended at the end of the list.
                var existingConfigItem = configItem.VADSelectionInputConfigs.FirstOrDefault(a => a.SerialNo == inputConfig.ExportInputConfig.SerialNo);
                if (existingConfigItem != null)
                {
                    configItem.VADSelectionInputConfigs.Remove(existingConfigItem);
                }
                configItem.VADSelectionInputConfigs.Add(inputConfig.ExportInputConfig);
                _VADSelectionRepository.Update(configItem);
            }
            // Callers receive the calculation id on both paths, including the generated one for a
            // new record.
            resultResponse.CalculationId = configItem.Id;
            return resultResponse;
        }
        private SaveCalculationResultViewModel UpdateUniqueSerialNumber(ExportImportProjectInfo<VADSelectionInputConfig> config)
        {
            var resultResponse = new SaveCalculationResultViewModel();
            resultResponse.Ids = new List<SerialNoDetails>();
            List<int> numbers = new List<int>();
            var configInput = config.ExportInputConfig;
            // When the input config is null, no serial details are added and the returned Ids list
            // stays empty.
            if (configInput != null)
            {
                var ids = new SerialNoDetails();
                // New calculation added added which doesn't have serial no.
                if (string.IsNullOrEmpty(configInput.SerialNo) || config.Refresh)
                {
                    var result = _commonCrudOperations.GetUniqueSerialNumberList(CalculatorType.VAD, config.ProjectId, config.CalculationId, numbers, 1);
                    // Only the first returned serial number is used. OldSerialNo keeps the
                    // previous value, possibly empty, so the caller can map old to new.
                    if (result != null && result.Count() > 0)
                    {
                        ids.OldSerialNo = configInput.SerialNo;
                        ids.NewSerialNo = result[0];
                        configInput.SerialNo = result[0];
                        numbers.Add(CommonHelper.ToInt32(result[0]));
                    }
                }
                else
                {
                    // A kept serial number is reported as both old and new.
                    ids.OldSerialNo = ids.NewSerialNo = configInput.SerialNo;
                }
                // The details are added even if no serial number came back, leaving both fields
                // null in that case.
                resultResponse.Ids.Add(ids);
            }



            return resultResponse;
        }
    }
}
