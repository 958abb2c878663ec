/*
 * Backs the dB loss calculator. It turns a brand's amplifier data sheet and the device settings
 * into view models, and it stores each project's calculation records through a config repository.
 * A record holds a list of variant entries keyed by serial number. Saving first gives serial
 * numbers to entries that lack one, or to every entry on refresh. It then either creates a record
 * with a new GUID or replaces the matching serials in an existing one. Reads by calculation id
 * assume the record exists.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBLoss;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.DBLoss;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation
{
    public class DBLossCalcCrudOperations : IDBLossCalcCrudOperations
    {
        IBrandRepository brandRepository;
        IDataSheetRepository calculatorDataRepository;
        IDeviceSettingRepository deviceSettingRepository;       
        /// <summary>
        /// Stores calculation records, each carrying a ProjectId and its list of
        /// dBLossCalculationConfigs entries.
        /// </summary>
        IDesignToolConfigRepository<DBLossCalculatorDBConfig> m_dBLossCalculationDataRepository;

        /// <summary>
        /// Used only by UpdateUniqueSerialNumber to get new serial numbers.
        /// </summary>
        ICommonCrudOperations _commonCrudOperations;


        public DBLossCalcCrudOperations(IBrandRepository brandRepository, IDataSheetRepository calculatorDataRepository, IDeviceSettingRepository deviceSettingRepository,
            IDesignToolConfigRepository<DBLossCalculatorDBConfig> dBLossCalculationDataRepository, ICommonCrudOperations commonCrudOperations)
        {
            this.brandRepository = brandRepository;
            this.calculatorDataRepository = calculatorDataRepository;
            this.deviceSettingRepository = deviceSettingRepository;
            m_dBLossCalculationDataRepository = dBLossCalculationDataRepository;
            _commonCrudOperations = commonCrudOperations;
        }

        /// <summary>
        /// Reads the brand's dB loss data sheet, whose numeric fields are text, and converts each
        /// amplifier into a view model with parsed numbers.
        /// </summary>
        public List<AmplifierViewModel> GetAmplifiers(int brandId)
        {
            DBCalculatorData data = calculatorDataRepository.GetBrandCalculatorData<DBCalculatorData>(brandId, CalculatorType.dBLoss);
            WireDetails wire = deviceSettingRepository.GetWireMasterDetails();
            List<AmplifierViewModel> amplifierViewModels = new List<AmplifierViewModel>();
            foreach (Amplifier amp in data.Amplifiers)
            {
                AmplifierViewModel amplifier = new AmplifierViewModel();
                amplifier.Id = amp.Id;
                amplifier.AmplifierName = amp.AmplifierName;
                amplifier.AmplifierModel = new KeyValData() { Id = amp.Id, Value = amp.AmplifierModel };
                amplifier.NoOfCircuits = Convert.ToInt32(amp.NoOfCircuits);
                // The amplifier's wire class text is matched against the wire master's Value to
                // get its Id. When nothing matches, the result is 0.
                amplifier.WireClass = wire.WireClass.FirstOrDefault(x => x.Value == amp.WireClass)?.Id ?? 0;
                // float.Parse uses the current culture and throws on empty or non-numeric text, so
                // one bad field stops the whole list.
                amplifier.SystemVoltage = float.Parse(amp.SystemVoltage);
                amplifier.CircuitWattage = float.Parse(amp.CircuitWattage);
                amplifier.SystemWattage = float.Parse(amp.SystemWattage);
                amplifier.MaximumDbLoss = float.Parse(amp.MaximumdBLoss);
                amplifierViewModels.Add(amplifier);
            }
            return amplifierViewModels;
        }

        public List<CalculationViewModel> GetDBLossCalculationsList(string projectId)
        {

            List<CalculationViewModel> calculationViewModels = new List<CalculationViewModel>();
            // Loads every record stored for the dB loss tool. Filtering by project then happens in
            // memory.
            var entities = m_dBLossCalculationDataRepository.ReadByToolName(CalculatorType.dBLoss.ToString());
            var result = entities?.Where(a => a.ProjectId == projectId);
            if (result != null && result.Any())
            {
                // Pairs each entry with its record and groups them by (BrandId, record Id). A
                // record whose entries span brands yields one view model per brand, all sharing
                // its CalculationId. For example, record R with A(brand 1), B(brand 2), C(brand 1)
                // gives (1,R) with A and C, and (2,R) with B. The brand name is looked up once per
                // group.
                calculationViewModels = result
                    .Where(config => config.dBLossCalculationConfigs != null && config.dBLossCalculationConfigs.Any())
                    .SelectMany(config => config.dBLossCalculationConfigs, (config, item) => new { config, item })
                    .GroupBy(a => new { BrandId = a.item.BrandId, Id = a.config.Id }, a => a.item)
                    .Select(g => new CalculationViewModel()
                    {
                        BrandId = g.Key.BrandId.ToString(),
                        BrandName = brandRepository.GetBrandName(g.Key.BrandId),
                        CalculationId = g.Key.Id,
                        CalculationVariants = g.Select(variant => new CalculationVariant()
                        {
                            SerialNo = variant.SerialNo,
                            VariantName = variant.AmplifierName
                        })
                        .ToList()
                    }).ToList();
            }
            return calculationViewModels;
        }

        public List<DBLossDeviceSettingsViewModel> GetDeviceSetting()
        {
            // Ids start at Constants.DeviceTypeId and rise by one per distinct device type, in
            // order of first appearance, so they depend on the order the repository returns.
            var serialNo = Constants.DeviceTypeId;

            DeviceSettings<DBLossDeviceSettingDetails> data = deviceSettingRepository.GetDBLOSSDeviceSetting();

            List<string> distinctDeviceTypeList = data.Devices.Select(x => x.DeviceType).Distinct().ToList();
            List<DBLossDeviceSettingsViewModel> deviceSettingsViewModel = new List<DBLossDeviceSettingsViewModel>();
            foreach (string element in distinctDeviceTypeList)
            {
                DBLossDeviceSettingsViewModel obj = new DBLossDeviceSettingsViewModel();
                DeviceType deviceType = new DeviceType { Value = element, Id = serialNo };
                obj.DeviceType = deviceType;
                // Watt options for the type, with blanks removed and duplicates dropped.
                obj.Watts = data.Devices.Where(x => x.DeviceType == element && !string.IsNullOrEmpty(x.Watts)).Select(y => y.Watts).Distinct().ToList();
                deviceSettingsViewModel.Add(obj);
                serialNo++;
            }

            return deviceSettingsViewModel;
        }

        public DBLossDeviceSettingDetails GetDeviceDBRating(string deviceType, string watts, string devicedBRating)
        {
            DBLossDeviceSettingDetails deviceSettings = null;

            // Takes the first device whose type and watts both equal the arguments exactly, using
            // ordinal string equality.
            var deviceConfig = deviceSettingRepository.GetDBLOSSDeviceSetting().Devices.FirstOrDefault(x => x.DeviceType == deviceType && x.Watts == watts);

            if (deviceConfig != null)
            {
                deviceSettings = new DBLossDeviceSettingDetails()
                {
                    Id = deviceConfig.Id,
                    Watts = deviceConfig.Watts,
                    DeviceType = deviceConfig.DeviceType,
                    DevicedBRating = deviceConfig.DevicedBRating
                };
            }
            else
            {
                // No stored match: echoes the caller's values and leaves Id at its default. The
                // rating falls back to "0" when the caller gave none.
                deviceSettings = new DBLossDeviceSettingDetails()
                {
                    Watts = watts,
                    DeviceType = deviceType,
                    DevicedBRating = string.IsNullOrEmpty(devicedBRating) ? "0" : devicedBRating
                };
            }
            return deviceSettings;
        }


        public SaveCalculationResultViewModel SaveDBLossCalculatorInputConfig(ExportImportProjectInfo<List<dBLossCalculationConfig>> config)
        {
            DBLossCalculatorDBConfig dbConfig = null;
            var CalculationId = config.CalculationId;
            // Runs before the create or update branch. It writes the new serials into the entries
            // of config.ExportInputConfig, so the stored entries already carry them.
            var result = UpdateUniqueSerialNumber(config);
            if (string.IsNullOrEmpty(CalculationId))
            {
                // Without a CalculationId a new record is created, and the incoming list is stored
                // as is.
                dbConfig = new DBLossCalculatorDBConfig { Id = Guid.NewGuid().ToString(), ProjectId = config.ProjectId, dBLossCalculationConfigs = config.ExportInputConfig };
                m_dBLossCalculationDataRepository.Create(dbConfig);
            }
            else
            {
                dbConfig = m_dBLossCalculationDataRepository.Read(CalculationId);
                foreach (var inputConfig in config.ExportInputConfig)
                {
                    // Replace by serial: stored entries sharing an incoming serial are removed,
                    // then every incoming entry is appended, so edited variants move to the end.
                    // For example, stored [1,2,3] with incoming [2,4] becomes [1,3,2,4].
                    dbConfig.dBLossCalculationConfigs.RemoveAll(a => a.SerialNo == inputConfig.SerialNo);
                }
                dbConfig.dBLossCalculationConfigs.AddRange(config.ExportInputConfig);
                m_dBLossCalculationDataRepository.Update(dbConfig);
            }
            // The result carries the record id, new or existing, along with the old-to-new serial
            // mapping.
            result.CalculationId = dbConfig.Id;
            return result;
        }

        public string ImportDBLossCalculatorInputConfig(DBLossCalculatorDBConfig dbConfig)
        {
            // Stores the record as given, with its caller-supplied Id and no serial renumbering.
            m_dBLossCalculationDataRepository.Create(dbConfig);
            return dbConfig.Id;
        }

        public ExportImportProjectInfo<List<dBLossCalculationConfig>> GetDBLossCalculatorInputConfig(string calculationId)
        {
            var data = m_dBLossCalculationDataRepository.Read(calculationId);
            // ExportInputConfig refers to the stored record's own list and is not copied.
            var config = new ExportImportProjectInfo<List<dBLossCalculationConfig>>()
            { CalculationId = data.Id, ProjectId = data.ProjectId, ExportInputConfig = data.dBLossCalculationConfigs };
            return config;
        }
        public void DeleteDbLossCalculationConfig(string calculationId, string serialNo)
        {
            DBLossCalculatorDBConfig dbConfig = m_dBLossCalculationDataRepository.Read(calculationId);
            // Removes every entry with that serial. The record is updated and kept even if its
            // list becomes empty.
            dbConfig.dBLossCalculationConfigs.RemoveAll(a => a.SerialNo == serialNo);
            m_dBLossCalculationDataRepository.Update(dbConfig);
        }

        /// <summary>
        /// Builds one SerialNoDetails per input entry, in the same order, so callers can map old
        /// serials to new ones by position.
        /// </summary>
        private SaveCalculationResultViewModel UpdateUniqueSerialNumber(ExportImportProjectInfo<List<dBLossCalculationConfig>> config)
        {
            SaveCalculationResultViewModel result = new SaveCalculationResultViewModel();
            result.Ids = new List<SerialNoDetails>();

            // Collects the numbers issued during this loop. It is passed on each call to
            // GetUniqueSerialNumberList and grows with every number added.
            List<int> uniqueSerialNumbers = new List<int>();
            foreach (var data in config.ExportInputConfig)
            {
                SerialNoDetails ids = new SerialNoDetails();

                // A refresh renumbers every entry, including entries that already have a serial.
                if (string.IsNullOrEmpty(data.SerialNo) || config.Refresh)
                {
                    List<String> newSerialNumbers = this._commonCrudOperations.GetUniqueSerialNumberList(CalculatorType.dBLoss, config.ProjectId, config.CalculationId, uniqueSerialNumbers, 1);
                    // If no number comes back, the entry keeps its serial, and its SerialNoDetails
                    // is added with both fields left unset.
                    if (newSerialNumbers != null && newSerialNumbers.Count() > 0)
                    {
                        ids.OldSerialNo = data.SerialNo;
                        ids.NewSerialNo = newSerialNumbers[0];
                        data.SerialNo = newSerialNumbers[0];
                        uniqueSerialNumbers.Add(CommonHelper.ToInt32(newSerialNumbers[0]));
                    }

                }
                else
                {
                    // An entry that keeps its serial reports it as both the old and the new value.
                    ids.OldSerialNo = ids.NewSerialNo = data.SerialNo;
                }

                result.Ids.Add(ids);

            }

            return result;
        }
    }
}
