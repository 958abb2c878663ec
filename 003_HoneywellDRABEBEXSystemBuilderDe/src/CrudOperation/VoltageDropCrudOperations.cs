/*
 * Serves a voltage drop calculator. It turns device settings and brand data from repositories into
 * view models, stores and edits per-project calculation documents, imports projects from uploaded
 * Excel workbooks or power-source lists, and computes each circuit's rush current. A saved
 * calculation is one document holding a list of configs keyed by serial number. Saving first
 * assigns serial numbers, then either creates a document or replaces the entries whose serials
 * match in the existing one. Deleting removes entries by serial and writes the document back.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDrop;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDropCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ImportHotFireProjects;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDrop;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDrop.HotFireExport;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.ViewModels;
using Microsoft.AspNetCore.Http;
using Syncfusion.XlsIO;
using static Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility.Constants;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation;

/// <summary>
/// Stateless apart from the injected repositories, so every call reads fresh data from them and
/// nothing is cached between calls.
/// </summary>
public class VoltageDropCrudOperations : IVoltageDropCrudOperations
{
    /// <summary>
    /// The calculation documents are read and written only through
    /// m_voltageDropCalculationDataRepository, while calculatorRepository supplies per-brand
    /// power-supply data.
    /// </summary>
    internal IBrandRepository brandRepository;
    private IDataSheetRepository calculatorRepository;
    private IDeviceSettingRepository deviceSettingRepository;
    private IHotFireImportFactory hotFireImportFactory;
    private IDesignToolConfigRepository<VoltageDropCalculatorDBConfig> m_voltageDropCalculationDataRepository;
    private ICommonCrudOperations _commonCrudOperations;
    public VoltageDropCrudOperations(IBrandRepository brandRepository, IDataSheetRepository calculatorRepository, IDeviceSettingRepository deviceSettingRepository,
        ICommonCrudOperations commonCrudOperations, IHotFireImportFactory hotFireImportFactory, IDesignToolConfigRepository<VoltageDropCalculatorDBConfig> voltageDropCalculationDataRepository)
    {
        this.brandRepository = brandRepository;
        this.calculatorRepository = calculatorRepository;
        this.deviceSettingRepository = deviceSettingRepository;
        _commonCrudOperations = commonCrudOperations;
        this.hotFireImportFactory = hotFireImportFactory;
        this.m_voltageDropCalculationDataRepository = voltageDropCalculationDataRepository;
    }

    public List<DeviceSettingViewModel> GetDeviceSetting()
    {
        // Ids are handed out in sequence starting from the DeviceTypeId constant, one per distinct
        // device type, in the order the types first appear in the settings. With three types the
        // ids are DeviceTypeId, DeviceTypeId+1 and DeviceTypeId+2.
        int deviceTypeId = DeviceTypeId;
        DeviceSettings<VoltageDropDeviceSettingDetails> deviceSetting = deviceSettingRepository.GetVoltageDropDeviceSetting();
        List<string> typeList = deviceSetting.Devices.Select(x => x.DeviceType).Distinct().ToList();
        List<DeviceSettingViewModel> viewState = new List<DeviceSettingViewModel>();
        foreach (var element in typeList)
        {
            DeviceSettingViewModel deviceSettingViewModel = new DeviceSettingViewModel();
            DeviceType deviceType = new DeviceType();
            deviceType.Value = element;
            deviceType.Id = deviceTypeId;
            deviceSettingViewModel.DeviceType = deviceType;
            // Each option list keeps only non-empty, distinct values for this device type, so
            // blank cells in the settings never show up as choices.
            deviceSettingViewModel.Candela = deviceSetting.Devices.Where(x => x.DeviceType == element && !String.IsNullOrEmpty(x.Candela)).Select(y => y.Candela).Distinct().ToList();
            deviceSettingViewModel.Pattern = deviceSetting.Devices.Where(x => x.DeviceType == element && !String.IsNullOrEmpty(x.Pattern)).Select(y => y.Pattern).Distinct().ToList();
            deviceSettingViewModel.Volume = deviceSetting.Devices.Where(x => x.DeviceType == element && !String.IsNullOrEmpty(x.Volume)).Select(y => y.Volume).Distinct().ToList();
            deviceSettingViewModel.Tone = deviceSetting.Devices.Where(x => x.DeviceType == element && !String.IsNullOrEmpty(x.Tone)).Select(y => y.Tone).Distinct().ToList();
            // Only the first settings row of this type decides the LED and xenon flags, and they
            // count as true only for an exact "Y". If that row has null or any other text, the
            // flag is false.
            string isLedCap = deviceSetting.Devices.Where(x => x.DeviceType == element).Select(x => x.IsLed1Cap).FirstOrDefault();
            string isXenon = deviceSetting.Devices.Where(x => x.DeviceType == element).Select(x => x.IsXenon).FirstOrDefault();
            deviceSettingViewModel.IsLed1Cap = isLedCap == "Y";
            deviceSettingViewModel.IsXenon = isXenon == "Y";
            viewState.Add(deviceSettingViewModel);
            deviceTypeId++;
        }

        return viewState;
    }
    public List<CalculationViewModel> GetVoltageDropCalculationsList(string projetId)
    {
        List<CalculationViewModel> list = new List<CalculationViewModel>();
        // The null-conditional means a null result from ReadByToolName leaves configObjs null,
        // which the following check handles by returning an empty list.
        IEnumerable<VoltageDropCalculatorDBConfig> configObjs = m_voltageDropCalculationDataRepository.ReadByToolName(CalculatorType.VoltageDrop.ToString())?.Where(a => a.ProjectId == projetId);
        if (configObjs != null && configObjs.Any())
        {
            // Flattens each document into pairs of document and entry, then groups them by brand
            // and document id. A document whose entries span two brands therefore gives two view
            // models that share one CalculationId. The brand name is fetched once per group.
            list = configObjs.Where(config => config.voltageDropCalculationConfigs != null && config.voltageDropCalculationConfigs.Any()).SelectMany(config => config.voltageDropCalculationConfigs, (config, item) => new { config, item })
            .GroupBy(a => new { a.item.BrandId, a.config.Id }, a => a.item)
            .Select(g => new CalculationViewModel
            {
                CalculationId = g.Key.Id,
                BrandId = g.Key.BrandId.ToString(),
                BrandName = brandRepository.GetBrandName(g.Key.BrandId),
                CalculationVariants = g.Select(variant => new CalculationVariant
                {
                    SerialNo = variant.SerialNo,
                    VariantName = variant.PowerSourceName
                }).ToList()
            }).ToList();
        }
        return list;
    }

    public DeviceDetailViewModel GetDeviceSettingCurrent(string deviceType, string tone, string volume, string candela, string pattern, string deviceCurrent)
    {
        DeviceDetailViewModel deviceDetailViewModel = null;
        DeviceSettings<VoltageDropDeviceSettingDetails> deviceSetting = deviceSettingRepository.GetVoltageDropDeviceSetting();
        // Needs an exact match on all five fields. A caller passing null for a field matches only
        // settings rows where that field is also null.
        VoltageDropDeviceSettingDetails VoltageDropDeviceSetting = deviceSetting.Devices.FirstOrDefault(x => x.Candela == candela && x.DeviceType == deviceType && x.Tone == tone && x.Pattern == pattern
        && x.Volume == volume);
        if (VoltageDropDeviceSetting != null)
        {
            deviceDetailViewModel = new DeviceDetailViewModel()
            {
                Candela = VoltageDropDeviceSetting.Candela,
                current = (Convert.ToString(((float)Math.Round(float.Parse(VoltageDropDeviceSetting.DeviceCurrent) / 1000.0F, 3)))),
                DeviceType = VoltageDropDeviceSetting.DeviceType,
                Pattern = VoltageDropDeviceSetting.Pattern,
                Tone = VoltageDropDeviceSetting.Tone,
                Volume = VoltageDropDeviceSetting.Volume
            };
        }
        else
        {
            // Falls back to the caller's own current when no settings row matches. If that text
            // does not parse, TryParse leaves value at 0 and the result is "0".
            float.TryParse(deviceCurrent, out float value);
            deviceDetailViewModel = new DeviceDetailViewModel()
            {
                Candela = candela,
                current = (Convert.ToString(((float)Math.Round(value / 1000.0F, 3)))),
                DeviceType = deviceType,
                Pattern = pattern,
                Tone = tone,
                Volume = volume
            };
        }

        return deviceDetailViewModel;
    }
    public List<PowerSupplyViewModel> GetPowerSupplyDetails(int brandId)
    {
        VoltageDropCalculatorData data = calculatorRepository.GetBrandCalculatorData<VoltageDropCalculatorData>(brandId, CalculatorType.VoltageDrop);
        WireDetails wireData = deviceSettingRepository.GetWireMasterDetails();
        List<PowerSupplyViewModel> viewState = new List<PowerSupplyViewModel>();
        // Builds one view model per power supply of the brand. float.Parse and Convert.ToInt32
        // throw on non-numeric text in the brand data.
        foreach (PowerSource item in data.PowerSupply)
        {
            PowerSupplyViewModel powerSupplyViewModel = new PowerSupplyViewModel();
            powerSupplyViewModel.Id = item.Id;
            powerSupplyViewModel.PowerSourceName = item.PowerSourceName;
            powerSupplyViewModel.PowerSourceModel = new KeyValData { Id = item.Id, Value = item.PowerSourceModel };
            powerSupplyViewModel.NoOfCircuits = Convert.ToInt32(item.NoOfCircuits);
            // Turns the wire class name stored on the power supply into its id from the wire
            // master. An unknown name gives 0.
            powerSupplyViewModel.WireClass = wireData.WireClass.FirstOrDefault(x => x.Value == item.WireClass)?.Id ?? 0;
            powerSupplyViewModel.NominalVoltage = float.Parse(item.NominalVoltage);
            powerSupplyViewModel.PowerSourceMaxCurrent = float.Parse(item.PowerSourceMaxCurrent);
            powerSupplyViewModel.CircuitCurrent = float.Parse(item.CircuitCurrent);
            powerSupplyViewModel.MinimumDeviceVoltage = float.Parse(item.MinimumDeviceVoltage);
            powerSupplyViewModel.LED1Cap = item.LED1Cap.Select(x => new StrobeTypeViewModel { Name = x.Name, Value = x.Value, Candela = x.Candela }).ToList();
            powerSupplyViewModel.Xenon = item.Xenon.Select(x => new StrobeTypeViewModel { Name = x.Name, Value = x.Value, Candela = x.Candela }).ToList();
            viewState.Add(powerSupplyViewModel);

        }
        return viewState;

    }
    /// <summary>
    /// Returns the whole document with its id, project and every stored config entry.
    /// </summary>
    public ExportImportProjectInfo<List<VoltageDropCalculationConfig>> GetVoltageDropInputConfig(string calculationId)
    {
        VoltageDropCalculatorDBConfig element = m_voltageDropCalculationDataRepository.Read(calculationId);
        return new ExportImportProjectInfo<List<VoltageDropCalculationConfig>>
        {
            CalculationId = element.Id,
            ProjectId = element.ProjectId,
            ExportInputConfig = element.voltageDropCalculationConfigs,
        };
    }
    public SaveCalculationResultViewModel SaveVoltageDropInputConfig(ExportImportProjectInfo<List<VoltageDropCalculationConfig>> config)
    {
        VoltageDropCalculatorDBConfig dbObject = null;
        string calulationId = config.CalculationId;
        // Must run before storing, because it rewrites SerialNo on the incoming entries in place,
        // and both branches below store those rewritten entries.
        SaveCalculationResultViewModel saveCalculationResultViewModel = UpdateUniqueSerialNumber(config);

        // No calculation id means a first save, so a new document with a fresh GUID is created for
        // the project.
        if (string.IsNullOrEmpty(calulationId))
        {
            dbObject = new VoltageDropCalculatorDBConfig();
            dbObject.Id = Guid.NewGuid().ToString();
            dbObject.ProjectId = config.ProjectId;
            dbObject.voltageDropCalculationConfigs = config.ExportInputConfig;
            m_voltageDropCalculationDataRepository.Create(dbObject);
        }
        else
        {
            dbObject = m_voltageDropCalculationDataRepository.Read(calulationId);
            // Replaces by serial number. Every stored entry sharing a serial with an incoming one
            // is removed, then all incoming entries are appended. An incoming entry with a new
            // serial is therefore simply added.
            foreach (var inputConfig in config.ExportInputConfig)
            {
                dbObject.voltageDropCalculationConfigs.RemoveAll(a => a.SerialNo == inputConfig.SerialNo);
            }
            dbObject.voltageDropCalculationConfigs.AddRange(config.ExportInputConfig);
            m_voltageDropCalculationDataRepository.Update(dbObject);
        }
        // The caller gets back the document id and, through Ids, how each entry's serial number
        // was mapped.
        saveCalculationResultViewModel.CalculationId = dbObject.Id;
        return saveCalculationResultViewModel;
    }
    public string ImportVoltageDropInputConfig(VoltageDropCalculatorDBConfig config)
    {
        // Stores the document as given, including its id, without assigning serial numbers.
        m_voltageDropCalculationDataRepository.Create(config);
        return config.Id;
    }
    public List<CircuitAndDeviceViewModel> ImportHotFireProject(string projectId, IFormFile formFile)
    {
        List<CircuitAndDeviceViewModel> voltageDropConfigs = null;
        // The upload is staged in a shared folder under the system temp path, which is created on
        // first use.
        string directoryPath = Path.Combine(Path.GetTempPath(), "HotFireExportFiles");
        if (!Directory.Exists(directoryPath))
        {
            Directory.CreateDirectory(directoryPath);
        }
        // GetFileName drops any directory part of the client-supplied name, so the file lands
        // inside the staging folder. FileMode.Create overwrites an earlier file of the same name.
        var fileName = Path.GetFileName(formFile.FileName);
        var filePath = Path.Combine(directoryPath, fileName);
        try
        {
            using (var stream = new FileStream(filePath, FileMode.Create))
            {
                formFile.CopyTo(stream);
            }
            using (ExcelEngine excelEngine = new ExcelEngine())
            {
                // The staged file is reopened for reading after the write stream is closed, and
                // the workbook is parsed by the factory while that stream is still open.
                using (FileStream inputStream = new FileStream(filePath, FileMode.Open))
                {
                    var workbook = excelEngine.Excel.Workbooks.Open(inputStream);
                    voltageDropConfigs = hotFireImportFactory.ImportHotFireProject(projectId, workbook);
                }
            }
        }
        finally
        {
            // The finally block deletes the staged file whether or not parsing succeeded. Any
            // exception from reading or importing still reaches the caller.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }
        return voltageDropConfigs;

    }

    public List<CircuitAndDeviceViewModel> ImportHotFireData(string projectId, List<HotFirePowerSource> powerSourceList)
    {
        // Same import as the workbook path, but fed with power sources already in memory, so no
        // file is staged.
        List<CircuitAndDeviceViewModel> voltageDropConfigs = hotFireImportFactory.ImportHotFireProject(projectId, powerSourceList);
        return voltageDropConfigs;

    }


    public void DeleteVoltageDropCalculationConfig(string calculationId, string serialNo)
    {
        VoltageDropCalculatorDBConfig dbObject = m_voltageDropCalculationDataRepository.Read(calculationId);
        // If no entry has this serial, the list is unchanged but the document is still written
        // back.
        dbObject.voltageDropCalculationConfigs.RemoveAll(a => a.SerialNo == serialNo);
        m_voltageDropCalculationDataRepository.Update(dbObject);
    }
    private SaveCalculationResultViewModel UpdateUniqueSerialNumber(ExportImportProjectInfo<List<VoltageDropCalculationConfig>> config)
    {
        // Builds the old-to-new serial number map returned to the caller, with one SerialNoDetails
        // per incoming entry, in input order.
        SaveCalculationResultViewModel result = new SaveCalculationResultViewModel() { Ids = new List<SerialNoDetails>() };
        var newserialNo = new List<int>();
        foreach (var inputConfig in config.ExportInputConfig)
        {
            var oldNew = new SerialNoDetails();
            // Entries without a serial, or every entry when Refresh is set, ask for one new
            // number. The numbers already assigned in this loop are passed along in newserialNo.
            if (string.IsNullOrEmpty(inputConfig.SerialNo) || config.Refresh)
            {

                var serialNoList = _commonCrudOperations.GetUniqueSerialNumberList(CalculatorType.VoltageDrop, config.ProjectId, config.CalculationId, newserialNo, 1);
                // When no number comes back, the entry keeps its old serial, and an empty
                // SerialNoDetails is still added to the result.
                if (serialNoList != null && serialNoList.Count() > 0)
                {
                    oldNew.OldSerialNo = inputConfig.SerialNo;
                    oldNew.NewSerialNo = serialNoList[0];
                    inputConfig.SerialNo = serialNoList[0];
                    newserialNo.Add((serialNoList[0]).ToInt32());
                }
            }
            else
            {
                // Kept serials are reported with identical old and new values.
                oldNew.OldSerialNo = oldNew.NewSerialNo = inputConfig.SerialNo;
            }

            result.Ids.Add(oldNew);
        }
        return result;
    }
    public CircuitAndDeviceViewModel CalculateRushCurrent(CircuitAndDeviceViewModel config)
    {
        // The safety factor comes from a shared constant and scales every device count in the
        // formula below.
        double safetyFactor = SafetyFactor;
        double totalRushcurrent = 0;
        string powerSupplyName = config.PowerSupplyDetails.Name;
        VoltageDropCalculatorData voltageDropCalculatorData = calculatorRepository.GetBrandCalculatorData<VoltageDropCalculatorData>(config.BrandId, CalculatorType.VoltageDrop);
        // Strobe tables come from every power supply of the brand whose name matches. If several
        // share a name, their entries are concatenated and the first match wins in the lookups.
        List<StrobeType> led1Caps = voltageDropCalculatorData.PowerSupply.Where(x => x.PowerSourceName == powerSupplyName).SelectMany(x => x.LED1Cap).ToList();
        List<StrobeType> xenons = voltageDropCalculatorData.PowerSupply.Where(x => x.PowerSourceName == powerSupplyName).SelectMany(x => x.Xenon).ToList();
        DeviceSettings<VoltageDropDeviceSettingDetails> deviceSetting = deviceSettingRepository.GetVoltageDropDeviceSetting();
        foreach (CircuitDetails circuit in config.Circuits)
        {
            // Circuits with no devices are skipped, so their existing RushCurrent value is left
            // unchanged.
            if (circuit.Devices.Length != 0)
            {
                totalRushcurrent = 0;
                circuit.RushCurrent = 0;
                // Devices are grouped by type and candela so that each group is looked up in the
                // settings only once.
                List<(string DeviceType, string Candela, List<DevicesViewModel> Devices)> deviceGroupedList = circuit.Devices.GroupBy(d => new { d.DeviceType, d.Candela })
                  .Select(g => (g.Key.DeviceType, g.Key.Candela, g.ToList())).ToList();
                foreach (var device in deviceGroupedList)
                {
                    // Matches the settings only on type and candela, so tone, pattern and volume
                    // do not affect the rush current.
                    VoltageDropDeviceSettingDetails filterDevice = (from x in deviceSetting.Devices where (x.DeviceType == device.DeviceType && x.Candela == device.Candela) select x)?.FirstOrDefault();
                    int deviceCount = circuit.Devices.Where(x => x.DeviceType == device.DeviceType && x.Candela == device.Candela).ToList().Count;
                    if (filterDevice != null && filterDevice.Candela != null && filterDevice.IsLed1Cap == "Y" && led1Caps.Count > 0)
                    {
                        // Candela is compared as text. If no table row matches, FirstOrDefault
                        // gives 0 and the group adds nothing, which also avoids a division by
                        // zero.
                        int led1Cap = (from x in led1Caps where x.Candela.ToString() == filterDevice.Candela.ToString() select x.Value.ToInt32()).FirstOrDefault();
                        // Each group adds count times safety factor divided by the table value,
                        // times 100. For example, 4 devices against a value of 50 add 4·s/50·100 =
                        // 8·s, where s is the safety factor.
                        totalRushcurrent = totalRushcurrent + (led1Cap == 0 ? 0 : (((deviceCount) * safetyFactor) / led1Cap) * 100);
                    }
                    if (filterDevice != null && filterDevice.Candela != null && filterDevice.IsXenon == "Y" && xenons.Count > 0)
                    {
                        int xenon = (from x in xenons where x.Candela.ToString() == filterDevice.Candela.ToString() select x.Value.ToInt32()).FirstOrDefault();
                        // Same formula against the xenon table. A device flagged as both LED and
                        // xenon contributes through both tables.
                        totalRushcurrent = totalRushcurrent + (xenon == 0 ? 0 : (deviceCount * safetyFactor) / xenon * 100);
                    }


                }
                // The sum over all groups is rounded to two decimals and written onto the circuit.
                // The same config object is then returned to the caller with these values filled
                // in.
                circuit.RushCurrent = Math.Round(totalRushcurrent, 2);

            }
        }

        return config;
    }

}
