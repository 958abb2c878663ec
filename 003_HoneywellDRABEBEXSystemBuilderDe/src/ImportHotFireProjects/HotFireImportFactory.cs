/*
 * Reads power sources, circuits and devices from three worksheets of a workbook, checks every row,
 * links each circuit and device to its power source, and builds one CircuitAndDeviceViewModel per
 * power source for the voltage drop calculator. Checking runs first and throws
 * InvalidDataException on the first bad row, which stops the whole import. It also rewrites each
 * power source's brand to its master name before any brand lookup. Rows are linked by exact
 * PowerSourceName and CircuitName strings, and only circuits of type "NAC" are kept. When the view
 * models are built, a failure on one power source is logged and that power source is left out, so
 * the result can hold fewer items than the sheet.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDrop;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDropCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDrop;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDrop.HotFireExport;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ImportHotFireProjects
{
    public class HotFireImportFactory : IHotFireImportFactory
    {
        IBrandRepository _brandRepository;
        IDeviceSettingRepository _devicesettingRepository;
        /// <summary>
        /// Supplies each brand's voltage drop calculator data, including its list of power
        /// supplies, which GetPowerSupplyDetails searches.
        /// </summary>
        IDataSheetRepository _calculatorRepository;
        private ICommonCrudOperations _commonCrudOperations;
        private ILogger _logger;

        public HotFireImportFactory(IBrandRepository brandRepository, IDeviceSettingRepository devicesettingRepository, IDataSheetRepository calculatorRepository, ICommonCrudOperations commonCrudOperations, ILogger logger)
        {
            _brandRepository = brandRepository;
            _devicesettingRepository = devicesettingRepository;
            _calculatorRepository = calculatorRepository;
            _commonCrudOperations = commonCrudOperations;
            _logger = logger;
        }
        public List<CircuitAndDeviceViewModel> ImportHotFireProject(string projectId, IWorkbook workbook)
        {
            List<CircuitAndDeviceViewModel> result = new List<CircuitAndDeviceViewModel>();

            // XlsIO worksheet indexes start at 0, so these are the second, third and fourth sheets
            // and the first sheet is never read.
            var powerSourceSheet = workbook.Worksheets[1];
            var circuitSheet = workbook.Worksheets[2];
            var deviceSheet = workbook.Worksheets[3];

            List<HotFirePowerSource> powerSourceList;
            List<CircuitData> circuitList;
            List<DevicesData> deviceList;

            // Each sheet is exported from row 1, column 1 to its last used row and column, with
            // row 1 read as the header that maps columns onto properties of the target type.
            powerSourceList = powerSourceSheet.ExportData<HotFirePowerSource>(1, 1, powerSourceSheet.Rows.Length, powerSourceSheet.Columns.Length);
            circuitList = circuitSheet.ExportData<CircuitData>(1, 1, circuitSheet.Rows.Length, circuitSheet.Columns.Length);
            deviceList = deviceSheet.ExportData<DevicesData>(1, 1, deviceSheet.Rows.Length, deviceSheet.Columns.Length);


            // Order matters: ValidatePowerSources rewrites Brand to the master name that
            // GetBrandId later looks up, and linking must come after checking because checking
            // throws on bad rows.
            ValidatePowerSources(powerSourceList);
            ValidateCircuitsList(powerSourceList, circuitList);
            ValidateDeviceList(powerSourceList, circuitList, deviceList);
            // Mutates the power source objects in place, filling Circuits and each circuit's
            // devices, which the overload below reads.
            UpdatePowerSources(powerSourceList, circuitList, deviceList);

            return ImportHotFireProject(projectId, powerSourceList);
        }

        /// <summary>
        /// Circuits must be attached before devices, since UpdateWithDeviceList walks the Circuits
        /// list that UpdateWithCircuitData has just set.
        /// </summary>
        private void UpdatePowerSources(List<HotFirePowerSource> powersourceList, List<CircuitData> circuitList, List<DevicesData> deviceList)
        {
            foreach (var powersource in powersourceList)
            {
                UpdateWithCircuitData(circuitList, powersource);
                UpdateWithDeviceList(deviceList, powersource);
            }
        }

        /// <summary>
        /// Expects each power source's Circuits, and each circuit's devices, to be filled already,
        /// as UpdatePowerSources does.
        /// </summary>
        public List<CircuitAndDeviceViewModel> ImportHotFireProject(string projectId, List<HotFirePowerSource> powersourceList)
        {
            List<CircuitAndDeviceViewModel> result = new List<CircuitAndDeviceViewModel>();
            // Collects serial numbers already handed out during this call, so each request to
            // GetUniqueSerialNumberList also sees the ones given to earlier power sources.
            List<int> allSerialNumbers = new List<int>();

            foreach (HotFirePowerSource powersource in powersourceList)
            {
                // Any exception for one power source, such as an unknown supply or wire class, is
                // logged here and only that power source is skipped.
                try
                {
                    CircuitAndDeviceViewModel circuitAndDevice = new CircuitAndDeviceViewModel();

                    // Asks for a list of one serial number and takes its first element.
                    circuitAndDevice.SerialNo = _commonCrudOperations.GetUniqueSerialNumberList(CalculatorType.VoltageDrop, projectId, "", allSerialNumbers, 1)[0];

                    circuitAndDevice.BrandId = _brandRepository.GetBrandId(powersource.Brand);
                    var supply = GetPowerSupplyDetails(circuitAndDevice.BrandId, powersource);

                    circuitAndDevice.PowerSourceCurrentDrawn = CommonHelper.ToFloat(supply.PowerSourceMaxCurrent);
                    circuitAndDevice.MinimumDeviceVoltage = CommonHelper.ToFloat(supply.MinimumDeviceVoltage);
                    circuitAndDevice.PowerSourceName = powersource.PowerSourceName;
                    circuitAndDevice.NominalVoltage = CommonHelper.ToFloat(powersource.Nominalvoltage);
                    circuitAndDevice.PowerSupplyDetails = new PowerSupplyDetails();
                    circuitAndDevice.PowerSupplyDetails.ModelNumber = supply.PowerSourceModel;
                    circuitAndDevice.PowerSupplyDetails.Name = powersource.PowerSourceName;
                    circuitAndDevice.PowerSupplyDetails.Id = supply.Id;

                    // Takes the last word of the class text, for example "Class P" gives "P",
                    // while a single word gives "A"; Enum.Parse throws if the word is not a
                    // WireClass name.
                    string wireClass = GetWireClass(powersource.WireClass);

                    var wireClassObj = (WireClass)Enum.Parse(typeof(WireClass), wireClass);
                    circuitAndDevice.WireClass = new KeyValData((int)wireClassObj, wireClassObj.ToString());
                    // Wire gauge type and wire type are always Stranded and Uncoated, the same as
                    // every circuit gets in GetCircuitDetails.
                    circuitAndDevice.WireGaugeType = new KeyValData(1, "Stranded");
                    circuitAndDevice.WireType = new KeyValData(1, "Uncoated");
                    List<CircuitDetails> Circuits = GetCircuitDetails(powersource);

                    // Uses the first circuit's gauge, which is null when its AWG matched no wire
                    // master entry; a power source without circuits gets gauge "12".
                    circuitAndDevice.WireGaugeSize = (Circuits.Count > 0) ? Circuits[0].WireGaugeSize : new KeyValData(1, "12");

                    // For a catalog supply the circuits are cut to its NoOfCircuits, for example
                    // "4" with six NAC circuits keeps the first four; text that does not parse
                    // gives 0, so no circuits are kept.
                    if (!supply.IsCustomPowerSource)
                    {
                        Int32.TryParse(supply.NoOfCircuits, out int numcircuits);
                        circuitAndDevice.Circuits = Circuits.Take(numcircuits).ToArray();
                    }
                    else
                    {
                        circuitAndDevice.Circuits = Circuits.ToArray();
                    }


                    result.Add(circuitAndDevice);

                    allSerialNumbers.Add(CommonHelper.ToInt32(circuitAndDevice.SerialNo));
                }
                catch (Exception e)
                {
                    _logger.Error($"{MethodBase.GetCurrentMethod()} :" + e.Message);
                }

            }
            return result;
        }

        /// <summary>
        /// Finds the power supply in three steps: exact match on model and class, then a supply
        /// whose name appears inside the model number, then GetPowerSupplyWithMatchingAlgorithm. It
        /// throws if nothing matches.
        /// </summary>
        private PowerSource GetPowerSupplyDetails(int brandId, HotFirePowerSource powersource)
        {
            VoltageDropCalculatorData brandInfo = null;
            // Joins model number and class text with a space, the form compared against each
            // supply's PowerSourceName.
            string powerSourceName = powersource.ModelNumber + " " + powersource.WireClass;
            PowerSource powerSupply = null;

            brandInfo = _calculatorRepository.GetBrandCalculatorData<VoltageDropCalculatorData>(brandId, CalculatorType.VoltageDrop);
            if (brandInfo == null)
            {
                throw new Exception("User does not have access to the brand");
            }

            // Both matches ignore case; the first looks for a name equal to model plus class, the
            // second for a name contained in the model number. Each takes the first hit in list
            // order.
            powerSupply = brandInfo.PowerSupply.FirstOrDefault(x => x.PowerSourceName.ToUpper() == powerSourceName.ToUpper()) ?? brandInfo.PowerSupply.FirstOrDefault(x => powersource.ModelNumber.ToUpper().Contains(x.PowerSourceName.ToUpper()));

            if (powerSupply == null)
            {
                powerSupply = GetPowerSupplyWithMatchingAlgorithm(brandInfo, powersource);
                if (powerSupply == null)
                {
                    throw new Exception($"{MethodBase.GetCurrentMethod()} :Power source with ModelNumber {powersource.ModelNumber} doesn't exist for brand {brandInfo?.BrandName}");
                }
            }
            return powerSupply;
        }

        /// <summary>
        /// Matches on class plus model prefix, trying a prefix cut at "CLASS" and then a prefix cut
        /// at the first space. Returns null when neither finds a supply.
        /// </summary>
        private PowerSource GetPowerSupplyWithMatchingAlgorithm(VoltageDropCalculatorData brandInfo, HotFirePowerSource powersource)
        {
            PowerSource supply = null;

            string[] powersourceClass = powersource.WireClass.Split(" ");
            //To get P class if HFW100A GL Class P is given,
            string powerSupplyClass = (powersourceClass.Length > 1) ? powersourceClass[1] : "A";
            // The prefix is the supply's PowerSourceModel before "CLASS", trimmed, for example "M1
            // CLASS B" gives "M1". A supply matches when its class equals the class word and the
            // upper-cased model number starts with the prefix.
            supply = brandInfo.PowerSupply.Select(ps => new { ps, str1 = ps.PowerSourceModel.Split("CLASS")[0].Trim() }).Where(a => (a.ps.WireClass.ToUpper() == powerSupplyClass && powersource.ModelNumber.ToUpper().StartsWith(a.str1.ToUpper()))).Select(a => a.ps).FirstOrDefault();

            if (supply == null)
            {
                // Second attempt with the prefix cut at the first space instead of at "CLASS".
                supply = brandInfo.PowerSupply.Select(ps => new { ps, str1 = ps.PowerSourceModel.Split(" ")[0].Trim() }).Where(a => (a.ps.WireClass.ToUpper() == powerSupplyClass && powersource.ModelNumber.ToUpper().StartsWith(a.str1.ToUpper()))).Select(a => a.ps).FirstOrDefault();
            }
            return supply;
        }

        /// <summary>
        /// Returns the last space-separated word, or "A" when there is only one word. Null or
        /// empty input is returned unchanged. The result is fed to Enum.Parse, which throws for
        /// anything that is not a WireClass name.
        /// </summary>
        private string GetWireClass(string wireClass)
        {
            //To get Class A in AMPS,ALARM or A in AMPS,ALARM & GL class to get P
            if (!string.IsNullOrEmpty(wireClass))
            {
                var powersourceClass = wireClass.Split(' ');
                wireClass = (powersourceClass.Count() > 1) ? powersourceClass[powersourceClass.Length - 1] : "A";
            }
            return wireClass;
        }

        /// <summary>
        /// Filters devices by power source name, then gives each circuit its own list of devices
        /// with the same CircuitName. Device rows naming a circuit that is absent or not of type
        /// "NAC" end up on no circuit.
        /// </summary>
        private void UpdateWithDeviceList(List<DevicesData> deviceList, HotFirePowerSource powerSource)
        {
            var deviceListForPowerSource = deviceList?.Where(a => a.Powersource == powerSource.PowerSourceName);
            foreach (var circuit in powerSource?.Circuits)
            {
                circuit.devices = deviceListForPowerSource?.Where(item => item.CircuitName == circuit.CircuitName)?.ToList();
            }
        }

        /// <summary>
        /// Maps a circuit's device rows to view models and looks up each device's current from the
        /// device settings, which are fetched again for every circuit.
        /// </summary>
        private DevicesViewModel[] GetDeviceListFromDeviceData(CircuitData circuitData)
        {
            var deviceDetails = _devicesettingRepository.GetVoltageDropDeviceSetting()?.Devices;
            var deviceNames = deviceDetails.Select(a => a.DeviceType);

            var devices = circuitData.devices.Select(a => new DevicesViewModel()
            {
                Candela = a.Candela,
                DeviceType = a.ModelID,
                Distance = CommonHelper.ToFloat(a.Distance),
                Pattern = a.Pattern,
                Tone = a.Tone,
                Volume = a.Volume,
                isCustom = !deviceNames.Contains(a.ModelID),
                CurrentDrawn = GetDeviceCurrentDrawnFromDB(a, deviceDetails)
            })?.ToList();

            // Ids start at 0 and Sequence at 1, so three devices get Ids 0, 1, 2 and Sequences 1,
            // 2, 3.
            int deviceId = -1;
            devices.ForEach(a => { a.Id = Interlocked.Increment(ref deviceId); });
            int sequence = 0;
            devices.ForEach(a => { a.Sequence = Interlocked.Increment(ref sequence); });

            return devices.ToArray();
        }

        /// <summary>
        /// Current is taken from the first setting whose type, candela, tone, volume and pattern
        /// all equal the row's. It is 0 when no setting matches or its text does not parse.
        /// </summary>
        private float GetDeviceCurrentDrawnFromDB(DevicesData a, List<VoltageDropDeviceSettingDetails> deviceDetails)
        {
            float deviceCurrent = 0;
            float.TryParse(deviceDetails.FirstOrDefault(x => (x.DeviceType == a.ModelID) && (x.Candela == a.Candela) && (x.Tone == a.Tone) && (x.Volume == a.Volume) && (x.Pattern == a.Pattern))?.DeviceCurrent, out deviceCurrent);
            // Divided by 1000 and rounded to three places, for example "85" gives 0.085.
            deviceCurrent = (float)Math.Round((deviceCurrent / 1000), 3);
            return deviceCurrent;
        }

        private void UpdateWithCircuitData(List<CircuitData> circuitList, HotFirePowerSource powerSource)
        {
            // Replaces Circuits with the circuit rows of this power source whose Type is exactly
            // "NAC"; other types are checked but never imported.
            powerSource.Circuits = circuitList.Where(item => item.Powersource == powerSource.PowerSourceName && item.Type == "NAC")?.ToList();
        }


        /// <summary>
        /// Builds point-to-point circuit details that all share the power source's wire class. The
        /// wire master data is read once per power source.
        /// </summary>
        public List<CircuitDetails> GetCircuitDetails(HotFirePowerSource powerSource)
        {
            var wiredetails = _devicesettingRepository.GetWireMasterDetails();
            string wireClass = GetWireClass(powerSource.WireClass);
            var wireclass = (WireClass)Enum.Parse(typeof(WireClass), wireClass);

            var circuits = powerSource.Circuits.Select(item => new CircuitDetails()
            {
                Amps = CommonHelper.ToFloat(item.Amps),
                Name = item.CircuitName,
                voltCalcType = voltCalcType.pointToPoint,
                WireClass = wireclass.ToString(),
                WireGaugeSize = wiredetails.WireGuage.ToList().Where(a => a.Value == item.AWG).ToList().FirstOrDefault(),
                WireType = new KeyValData(1, "Uncoated"),
                WireGaugeType = new KeyValData(1, "Stranded"),
                Devices = GetDeviceListFromDeviceData(item)
            }).ToList();

            // Circuit Ids start at 1, unlike device Ids, which start at 0.
            int circuitId = 0;
            circuits.ForEach(i => { i.Id = Interlocked.Increment(ref circuitId); });

            return circuits;
        }

        /// <summary>
        /// The checks below throw InvalidDataException, which is not caught in this class and ends
        /// the workbook import.
        /// </summary>
        private void ValidateEmptyValue(string fieldName, string fieldValue)
        {
            if (string.IsNullOrEmpty(fieldValue))
            {
                throw new InvalidDataException("Value of " + fieldName + " cannot be null or empty");
            }
        }

        /// <summary>
        /// A brand id of 0 means the brand lookup found nothing.
        /// </summary>
        private void ValidateZeroValue(string fieldName, int fieldValue)
        {
            if (fieldValue == 0)
            {
                throw new InvalidDataException("Value of " + fieldName + " cannot be zero");
            }
        }

        /// <summary>
        /// Uses double.TryParse with the current culture, so the decimal separator it accepts
        /// depends on the machine's culture settings.
        /// </summary>
        private void ValidateNumericValue(string fieldName, string fieldValue)
        {
            if (!double.TryParse(fieldValue, out double numVal))
            {
                throw new InvalidDataException("Value of " + fieldName + " is not a number");
            }
        }

        /// <summary>
        /// Besides checking fields, it replaces a brand that is not an exact master name with the
        /// matched master name, so later lookups use it.
        /// </summary>
        private void ValidatePowerSources(List<HotFirePowerSource> powerSourceList)
        {
            foreach (var powerSource in powerSourceList)
            {
                ValidateEmptyValue("BrandName", powerSource.Brand);
                if (!IsBrandNameValid(powerSource.Brand))
                {
                    powerSource.Brand = GetActualBrandName(powerSource.Brand);
                }
                var brandId = _brandRepository.GetBrandId(powerSource.Brand);
                ValidateZeroValue("BrandId", brandId);
                ValidateEmptyValue("PowerSourceName", powerSource.PowerSourceName);
                ValidateEmptyValue("ModelNumber", powerSource.ModelNumber);
                ValidateEmptyValue("PowerSource CLASS", powerSource.WireClass);
                ValidateEmptyValue("PowerSource Nominalvoltage", powerSource.Nominalvoltage);
                ValidateEmptyValue("PowerSource PowerType", powerSource.Powertype);
            }
        }

        private bool IsBrandNameValid(string brand)
        {
            // Case-insensitive exact match against BrandMasterName only; FAT names and partial
            // matches are handled by GetActualBrandName.
            return _brandRepository.ReadBrandMasterData().Any(a => a.BrandMasterName.ToUpper() == brand.ToUpper());
        }

        private string GetActualBrandName(string brand)
        {
            var allBrandData = _brandRepository.ReadBrandMasterData();
            // Takes the first brand whose master or FAT name equals or contains the given text,
            // ignoring case, so the order of the master data decides between several matches.
            var bransInfo = allBrandData.FirstOrDefault(a => (a.BrandMasterName.ToUpper() == brand.ToUpper() || a.FATBrandName.ToUpper() == brand.ToUpper() || a.BrandMasterName.ToUpper().Contains(brand.ToUpper()) || a.FATBrandName.ToUpper().Contains(brand.ToUpper())));
            if (bransInfo == null)
            {
                // A second try after passing the text through RemoveSpecialChars; if that also
                // fails the import stops.
                var brandnameWithoutSplChars = CommonHelper.RemoveSpecialChars(brand);
                bransInfo = allBrandData.FirstOrDefault(a => (a.BrandMasterName.ToUpper() == brandnameWithoutSplChars.ToUpper() || a.FATBrandName.ToUpper() == brandnameWithoutSplChars.ToUpper() || a.BrandMasterName.ToUpper().Contains(brandnameWithoutSplChars.ToUpper()) || a.FATBrandName.ToUpper().Contains(brandnameWithoutSplChars.ToUpper())));
                if (bransInfo == null)
                {
                    throw new InvalidDataException("Brand Name " + brand + " doesn't exists");
                }
            }
            return bransInfo.BrandMasterName;
        }

        /// <summary>
        /// Every circuit row is checked, including those that are not "NAC" and are later dropped.
        /// AWG may be empty, but if present it must be numeric.
        /// </summary>
        private void ValidateCircuitsList(List<HotFirePowerSource> powerSourceList, List<CircuitData> circuitList)
        {
            var validpowersources = powerSourceList.Select(a => a.PowerSourceName);
            foreach (var circuit in circuitList)
            {
                ValidateEmptyValue("CircuitName", circuit.CircuitName);
                ValidateEmptyValue("Circuit Type", circuit.Type);
                ValidateEmptyValue("Circuit Amps", circuit.Amps);
                ValidateEmptyValue(circuit.CircuitName + " PowerSource", circuit.Powersource);
                ValidateNumericValue("Amps", circuit.Amps);
                if (!string.IsNullOrEmpty(circuit.AWG))
                {
                    ValidateNumericValue("AWG", circuit.AWG);

                }
                // The power source name must equal, with the same case, a PowerSourceName from the
                // power source sheet.
                if (!validpowersources.Contains(circuit.Powersource))
                {
                    throw new InvalidDataException("Power Source Name of " + circuit.CircuitName + " is not valid");
                }
            }
        }

        /// <summary>
        /// A device must name an existing power source and a known device type. Its circuit name is
        /// only checked for being present, not for matching a circuit row.
        /// </summary>
        private void ValidateDeviceList(List<HotFirePowerSource> powerSourceList, List<CircuitData> circuitList, List<DevicesData> devices)
        {
            var validpowersources = powerSourceList.Select(a => a.PowerSourceName);
            // Device settings are read once here, and every ModelID must be one of their
            // DeviceType values.
            var deviceDetails = _devicesettingRepository.GetVoltageDropDeviceSetting()?.Devices;
            var deviceNames = deviceDetails.Select(a => a.DeviceType);
            foreach (var device in devices)
            {

                ValidateEmptyValue("PowerSource Name", device.Powersource);
                if (!validpowersources.Contains(device.Powersource))
                {
                    throw new InvalidDataException("Power Source Name of the device is not valid");
                }
                ValidateEmptyValue("Circuit Name", device.CircuitName);
                if(!deviceNames.Contains(device.ModelID))
                {
                    throw new InvalidDataException("Model Id of the device is not valid");
                }
                // Quantity and Distance may be empty, but when present they must parse as numbers.
                if (!string.IsNullOrEmpty(device.Quantity))
                {
                    ValidateNumericValue("Device Quantity", device.Quantity);
                }
                if (!string.IsNullOrEmpty(device.Distance))
                {
                    ValidateNumericValue("Device Distance", device.Distance);
                }
            }
        }
    }
}
