using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBLoss;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.DBLoss;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.CalculationServices
{
    /// <summary>
    /// DBLossCalculatorService
    /// </summary>
    public class DBLossCalculatorService : IDBLossCalculatorService
    {
        /// <summary>
        /// Data access for amplifiers, device settings and saved dB loss configs; the same instance
        /// is also handed to the calculation strategy, so both read and write through one store.
        /// </summary>
        private IDBLossCalcCrudOperations dbLossCalcCrudOperations;
        /// <summary>
        /// Set once in the constructor and used only by ExecuteCalculations, which gives it an
        /// already enhanced config and expects a DBLossCalculationResult back.
        /// </summary>
        private IBaseCalculationStrategy calculationStrategy;

        /// <summary>
        /// Initializes a new instance of the <see cref="DBLossCalculatorService"/> class.
        /// </summary>
        public DBLossCalculatorService(IDBLossCalcCrudOperations dbLossCalcCrudOperations, ICommonCrudOperations commonCrudOperations)
        {
            this.dbLossCalcCrudOperations = dbLossCalcCrudOperations;
            // Reads the field assigned on the previous line, so these two statements must stay in
            // this order or the strategy would receive null.
            calculationStrategy = new dBLossCalcStrategy(this.dbLossCalcCrudOperations);
            this.commonCrudOperations = commonCrudOperations;
        }
        /// <summary>
        /// Supplies unique serial numbers and calculation ids; every call from this class passes
        /// CalculatorType.dBLoss.
        /// </summary>
        private ICommonCrudOperations commonCrudOperations;


        /// <summary>
        /// GetAmplifiers
        /// </summary>
        public string GetAmplifiers(int brandId)
        {
            // Returns the brand's amplifiers as a JSON string, so the caller parses the result
            // itself.
            return JsonConvert.SerializeObject(dbLossCalcCrudOperations.GetAmplifiers(brandId));
        }

        /// <summary>
        /// Get Device Setting
        /// </summary>
        public string GetDeviceSetting()
        {
            // Serialised to JSON in the same way as GetAmplifiers, with no filter applied.
            return JsonConvert.SerializeObject(dbLossCalcCrudOperations.GetDeviceSetting());
        }

        /// <summary>
        /// GetDBLossCalculationsList
        /// </summary>
        public List<CalculationViewModel> GetDBLossCalculationsList(string projectId)
        {
            // ToList copies the sequence returned by the store into a new list.
            return dbLossCalcCrudOperations.GetDBLossCalculationsList(projectId).ToList();
        }

        /// <summary>
        /// ExecuteCalculations
        /// </summary>
        public CalculationResponseViewModel ExecuteCalculations(AmplifierAndDeviceViewModel config)
        {
            // Besides building the config, EnhanceInputConfig writes dBLoss and ConsumedWatts back
            // onto config.Circuits, so the caller's view model changes during this call.
            CalculationConfig calculationConfig = EnhanceInputConfig(config);
            // The strategy works on per-device and per-circuit losses that are already computed;
            // EnhanceCalculationOutput then reads the result's circuits, serial number and maximum
            // loss.
            DBLossCalculationResult result = calculationStrategy.ExecuteCalculation(calculationConfig) as DBLossCalculationResult;
            return EnhanceCalculationOutput(result);
        }

        /// <summary>
        /// GetDBLossCalculatorInputConfig
        /// </summary>
        public ExportImportProjectInfo<List<dBLossCalculationConfig>> GetDBLossCalculatorInputConfig(string calculationId)
        {
            // Returned exactly as the store gives it, without recomputing any loss.
            return dbLossCalcCrudOperations.GetDBLossCalculatorInputConfig(calculationId);
        }


        /// <summary>
        /// The ImportDBLossCalculatorInputConfig
        /// </summary>
        /// <param name="config">config as string</param>
        /// <returns>the object when we come with status</returns>
        public string ImportDBLossCalculatorInputConfig(DBLossCalculatorDBConfig config)
        {
            // Collects the serial numbers handed out so far in this import. It is passed to every
            // request, so each new request lists all numbers taken by earlier configs in the same
            // batch.
            List<int> serialList = new List<int>();
            // A new id is set before the loop because each serial number request is made with it;
            // any id the config carried before is replaced.
            config.Id = Guid.NewGuid().ToString();
            foreach (dBLossCalculationConfig configs in config.dBLossCalculationConfigs)
            {
                // Asks for a count of one and takes element 0. On the second pass the list already
                // holds the first config's number, on the third pass the first two, and so on.
                string newSerialno = commonCrudOperations.GetUniqueSerialNumberList(CalculatorType.dBLoss, config.ProjectId, config.Id, serialList, 1)[0];
                // The numeric form goes into the list for the next request, while the string form
                // is what the config keeps.
                serialList.Add(CommonHelper.ToInt32(newSerialno));

                configs.SerialNo = newSerialno;
            }
            // Device and circuit losses are stored as they arrived; this path does not run the
            // loss calculation.
            return dbLossCalcCrudOperations.ImportDBLossCalculatorInputConfig(config);
        }


        /// <summary>
        /// The Save DBLossCalculator InputConfig
        /// </summary>
        /// <param name="config">config as string</param>
        /// <returns>the object when we come with status</returns>
        public string SaveDBLossCalculatorInputConfig(ExportImportProjectInfo<List<AmplifierAndDeviceViewModel>> config)
        {
            // One stored config per amplifier entry, kept in input order.
            List<dBLossCalculationConfig> dBLossCalculationConfigList = new List<dBLossCalculationConfig>();
            List<SpeakerCircuitConfig> circuitConfigs = new List<SpeakerCircuitConfig>();
            // Overwritten on every pass, so the calculation id lookup below uses the last
            // amplifier's brand, or 0 when ExportInputConfig is empty.
            int brandid = 0;
            foreach (var configs in config.ExportInputConfig)
            {
                brandid = configs.BrandId;
                // Per-amplifier total that starts from Constants.amplifierWatts and gains the
                // consumed watts of each circuit.
                double amplifierConsumedWatts = Constants.amplifierWatts;
                // In this method gauge size, gauge type and wire type all come from the amplifier
                // entry, so every circuit of one amplifier uses the same resistance. int.Parse
                // throws when WireGaugeSize.Value is not an integer string.
                WireGauge wireGauge = new WireGauge()
                {
                    WireGaugeSize = int.Parse(configs.WireGaugeSize.Value),
                    GaugeType = (WireGaugeType)configs.WireGaugeType.Id,
                    Wiretype = (WireType)configs.WireType.Id
                };
                double wireResistance = wireGauge.GetWireGuageResistance();
                // The list is reused for each amplifier. Clearing is safe because ToArray further
                // down has already copied the previous amplifier's circuits; without it each
                // amplifier would also carry every earlier amplifier's circuits.
                circuitConfigs.Clear();
                foreach (dBCircuitDetails circuitDetails in configs.Circuits)
                {
                    double systemVoltage = configs.SystemVoltage;
                    List<DBLossDeviceSettings> deviceConfigs = new List<DBLossDeviceSettings>();
                    // Each circuit starts from these seeds. When a circuit has no devices, or its
                    // type is neither Lumpsum nor PointToPoint, the seeds become its dBLoss and
                    // ConsumedWatts and it gets an empty device list.
                    double accumlateddBLoss = Constants.accumlateddBLoss;
                    double circuitdBLoss = Constants.circuitdBLoss;
                    double circuitWattage = Constants.circuitWattage;
                    double dburate = 0;
                    double totalwireLength = 0;
                    double deviceitem_dBLoss = 0;
                    double deviceitem_dBAtDevice = 0;
                    float wireLength = 0.0f;
                    // In Lumpsum mode the whole circuit is treated as one lumped load. All
                    // wire lengths and watts are summed, one loss is computed from the totals, and
                    // that same loss is stamped onto every device.
                    if (circuitDetails.dBCalcType == DBCalcType.Lumpsum)
                    {
                        if (circuitDetails.Devices.Count() > 0)
                        {
                            foreach (dBDevices circuitDevices in circuitDetails.Devices)
                            {
                                // Only the exact, case-sensitive string "metre" is converted, at
                                // 3.281 feet per metre; any other value is used unconverted.
                                if (configs.measurement == "metre")
                                {
                                    wireLength = circuitDevices.WireLength * 3.281f;
                                }
                                else
                                {
                                    wireLength = circuitDevices.WireLength;
                                }
                                totalwireLength += wireLength;
                                circuitWattage += circuitDevices.Watts;
                                // Only the last device's rating survives this loop; each device's
                                // dBAtDevice below uses its own rating.
                                dburate = circuitDevices.DevicedBRating;
                            }
                            // Skips the impedance maths when the total wattage is zero, because
                            // V²/0 would give infinity. In that case every device keeps a loss of
                            // 0 and its own rating as dB at device.
                            if ((Math.Abs(circuitWattage) > double.Epsilon))
                            {
                                // zValue is the load impedance V²/W and zWire the wire impedance.
                                // The total length is doubled and the resistance divided by 1000.
                                // Example: 100 V over 100 W gives zValue 100; 500 ft at a
                                // resistance of 2.5 gives zWire 500 * 2 * 0.0025 = 2.5.
                                double zValue = (systemVoltage * systemVoltage) / circuitWattage;
                                double zWire = totalwireLength * 2 * (wireResistance / 1000);
                                // The divider ratio falls below 1 as soon as zWire is positive, so
                                // its dB value is negative. In the example 100 / 102.5 = 0.9756,
                                // and 20 * log10 of that is about -0.214 dB.
                                double deviceFactor = zValue / (zValue + zWire);
                                double deviceFactordBValue = 20 * Math.Log10(deviceFactor);
                                double OveralldBValue = dburate + deviceFactordBValue;
                                // Subtracting OveralldBValue from the rating cancels dburate, so
                                // the loss is the negated factor dB, about 0.214 in the example;
                                // the device rating has no effect on the loss.
                                deviceitem_dBLoss = dburate - OveralldBValue;
                                accumlateddBLoss += deviceitem_dBLoss;
                                deviceitem_dBAtDevice = dburate - accumlateddBLoss;
                                // The circuit loss is its seed plus this single lumped loss, added
                                // once.
                                circuitdBLoss += deviceitem_dBLoss;
                            }
                            // Every device gets the same circuit-level dBLoss, computed once
                            // above, taken off its own rating.
                            foreach (dBDevices device in circuitDetails.Devices)
                            {
                                // Wirelength keeps the length as entered, in metres when
                                // measurement is "metre", not the converted feet used in the
                                // maths.
                                DBLossDeviceSettings deviceConfig = new DBLossDeviceSettings()
                                {
                                    Id = device.Id,
                                    Sequence = device.Sequence,
                                    DeviceType = device.DeviceType,
                                    Wirelength = device.WireLength,
                                    Watts = device.Watts,
                                    DevicedBRating = device.DevicedBRating,
                                    dBLoss = deviceitem_dBLoss,
                                    dBAtDevice = device.DevicedBRating - deviceitem_dBLoss,
                                    isCustom = device.isCustom
                                };
                                deviceConfigs.Add(deviceConfig);
                            }
                            circuitDetails.dBCalcType = DBCalcType.Lumpsum;
                        }
                    }
                    else
                    {
                        // In PointToPoint mode the loss is computed cumulatively per device. Each
                        // step uses the wire length and watts summed up to and including that
                        // device, so the order of Devices matters.
                        if (circuitDetails.dBCalcType == DBCalcType.PointToPoint)
                        {
                            if (circuitDetails.Devices.Count() > 0)
                            {
                                // The seeds are reset, and circuitWattage is then set to 0 two
                                // lines later, so in this mode the running wattage always starts
                                // from zero.
                                accumlateddBLoss = Constants.accumlateddBLoss;
                                circuitdBLoss = Constants.circuitdBLoss;
                                circuitWattage = Constants.circuitWattage;
                                totalwireLength = 0;
                                double previous = 0;
                                circuitWattage = 0;
                                foreach (dBDevices circuitDevices in circuitDetails.Devices)
                                {
                                    if (configs.measurement == "metre")
                                    {
                                        wireLength = circuitDevices.WireLength * 3.281f;
                                    }
                                    else
                                    {
                                        wireLength = circuitDevices.WireLength;
                                    }

                                    totalwireLength += wireLength;
                                    circuitWattage += circuitDevices.Watts;
                                    // The division uses the running wattage. If the first devices
                                    // add up to 0 W, zValue is infinity or NaN, so the device
                                    // factor is taken as 1 and the loss for that step is 0.
                                    double zValue = (systemVoltage * systemVoltage) / circuitWattage;
                                    // Both impedances use running totals, so each device sees the
                                    // wire of every earlier segment plus its own, and the watts of
                                    // every device so far. Example: at 100 V with resistance 2.5,
                                    // a first 25 W device at 200 ft gives zValue 400 and zWire
                                    // 1.0, a loss of about 0.022 dB; a second 25 W device at 300
                                    // ft gives zValue 200 and zWire 2.5, a loss of about 0.108 dB.
                                    double zWire = totalwireLength * 2 * (wireResistance / 1000);
                                    double deviceFactor = Math.Abs(circuitWattage) > double.Epsilon ? zValue / (zValue + zWire) : 1;
                                    double deviceFactordBValue = 20 * Math.Log10(deviceFactor);
                                    double OveralldBValue = circuitDevices.DevicedBRating + deviceFactordBValue;
                                    deviceitem_dBLoss = circuitDevices.DevicedBRating - OveralldBValue;
                                    accumlateddBLoss += deviceitem_dBLoss;
                                    // dBAtDevice takes this device's loss, which already covers
                                    // the wire run up to it, off its own rating.
                                    deviceitem_dBAtDevice = circuitDevices.DevicedBRating - deviceitem_dBLoss;
                                    previous = deviceitem_dBLoss;
                                    // Overwritten on every pass, so the circuit's loss is the last
                                    // device's, about 0.108 dB in the example above, not the sum
                                    // of the device losses.
                                    circuitdBLoss = previous;
                                    DBLossDeviceSettings deviceConfig = new DBLossDeviceSettings()
                                    {
                                        Id = circuitDevices.Id,
                                        Sequence = circuitDevices.Sequence,
                                        DeviceType = circuitDevices.DeviceType,
                                        Wirelength = circuitDevices.WireLength,
                                        Watts = circuitDevices.Watts,
                                        DevicedBRating = circuitDevices.DevicedBRating,
                                        dBLoss = deviceitem_dBLoss,
                                        dBAtDevice = deviceitem_dBAtDevice,
                                        isCustom = circuitDevices.isCustom
                                    };
                                    deviceConfigs.Add(deviceConfig);
                                }
                                circuitDetails.dBCalcType = DBCalcType.PointToPoint;
                            }
                        }
                    }
                    // The results are written back onto the caller's circuit object as well as
                    // into the new SpeakerCircuitConfig built below.
                    circuitDetails.dBLoss = circuitdBLoss;
                    circuitDetails.ConsumedWatts = circuitWattage;
                    // Adds this circuit to the amplifier total, including the Constants seed when
                    // the circuit had no devices.
                    amplifierConsumedWatts = amplifierConsumedWatts + circuitDetails.ConsumedWatts;
                    // Devices is taken from a list created fresh for this circuit, so circuits
                    // never share device entries.
                    SpeakerCircuitConfig circuitConfig = new SpeakerCircuitConfig()
                    {
                        Id = circuitDetails.Id,
                        Name = circuitDetails.Name,
                        MaxCircuitWatts = circuitDetails.MaxCircuitWattage,
                        ConsumedCircuitWatts = circuitWattage,
                        WireGaugeSize = circuitDetails.WireGaugeSize,
                        WireGaugeType = circuitDetails.WireGaugeType,
                        WireType = circuitDetails.WireType,
                        WireClass = circuitDetails.WireClass,
                        dBLoss = circuitDetails.dBLoss,
                        Devices = deviceConfigs.ToArray(),
                        dBCalcType = circuitDetails.dBCalcType
                    };
                    circuitConfigs.Add(circuitConfig);
                }
                // CircuitsConfig is copied with ToArray before the shared list is cleared for the
                // next amplifier; measurement and SerialNo are kept so the saved entry can be
                // reloaded.
                dBLossCalculationConfig calculationConfig = new dBLossCalculationConfig()
                {
                    BrandId = configs.BrandId,
                    AmplifierName = configs.AmplifierName,
                    AmplifierDetails = configs.AmplifierDetails,
                    SystemVoltage = configs.SystemVoltage,
                    SystemWattage = configs.SystemWattage,
                    WireClass = configs.WireClass,
                    WireGaugeSize = configs.WireGaugeSize,
                    WireGaugeType = configs.WireGaugeType,
                    WireType = configs.WireType,
                    AmplifierWatts = amplifierConsumedWatts,
                    MaxdBLoss = configs.MaximumdBLoss,
                    CircuitsConfig = circuitConfigs.ToArray(),
                    measurement = configs.measurement,
                    SerialNo = configs.SerialNo
                };
                dBLossCalculationConfigList.Add(calculationConfig);
            }
            // Wraps every amplifier's config with the project id, the calculation id and the
            // caller's Refresh flag for a single save.
            ExportImportProjectInfo<List<dBLossCalculationConfig>> configsts = new ExportImportProjectInfo<List<dBLossCalculationConfig>>();
            configsts.ExportInputConfig = dBLossCalculationConfigList;
            configsts.ProjectId = config.ProjectId;
            // The calculation id is resolved from the project and the last amplifier's brand.
            string res = commonCrudOperations.GetCalculationId(config.ProjectId, brandid, CalculatorType.dBLoss);

            configsts.CalculationId = res;
            configsts.Refresh = config.Refresh;
            // Returns the store's save result as JSON.
            return JsonConvert.SerializeObject(dbLossCalcCrudOperations.SaveDBLossCalculatorInputConfig(configsts)); ;
        }

        /// <summary>
        /// EnhanceInputConfig
        /// </summary>
        private CalculationConfig EnhanceInputConfig(AmplifierAndDeviceViewModel config)
        {
            // Runs the same loss loop as SaveDBLossCalculatorInputConfig for one amplifier. Unlike
            // that method, gauge type and wire type are read from each circuit while the gauge
            // size comes from the amplifier, so circuits of one amplifier can have different
            // resistances.
            double amplifierConsumedWatts = Constants.amplifierWatts;
            List<SpeakerCircuitConfig> circuitConfigs = new List<SpeakerCircuitConfig>();
            foreach (dBCircuitDetails circuitDetails in config.Circuits)
            {
                // Built per circuit because type and wire type vary by circuit; int.Parse throws
                // when the amplifier's gauge size is not an integer string.
                WireGauge wireGauge = new WireGauge()
                {
                    WireGaugeSize = int.Parse(config.WireGaugeSize.Value),
                    GaugeType = (WireGaugeType)circuitDetails.WireGaugeType.Id,
                    Wiretype = (WireType)circuitDetails.WireType.Id
                };
                double wireResistance = wireGauge.GetWireGuageResistance();
                List<DBLossDeviceSettings> deviceConfigs = new List<DBLossDeviceSettings>();
                // Seeds for this circuit; a circuit with no devices, or with neither calc type,
                // keeps them as its loss and watts.
                double accumlateddBLoss = Constants.accumlateddBLoss;
                double circuitdBLoss = Constants.circuitdBLoss;
                double circuitWattage = Constants.circuitWattage;
                double dburate = 0;
                double totalwireLength = 0;
                double deviceitem_dBLoss = 0;
                double deviceitem_dBAtDevice = 0;
                double systemVoltage = config.SystemVoltage;
                float wirelength = 0.0f;
                if (circuitDetails.dBCalcType == DBCalcType.Lumpsum)
                {
                    if (circuitDetails.Devices.Count() > 0)
                    {
                        foreach (dBDevices circuitDevices in circuitDetails.Devices)
                        {
                            // Only the exact string "metre" triggers the 3.281 conversion to feet.
                            if (config.measurement == "metre")
                            {
                                wirelength = circuitDevices.WireLength * 3.281f;
                            }
                            else
                            {
                                wirelength = circuitDevices.WireLength;
                            }
                            totalwireLength += wirelength;
                            circuitWattage += circuitDevices.Watts;
                            dburate = circuitDevices.DevicedBRating;
                        }
                        if ((Math.Abs(circuitWattage) > double.Epsilon))
                        {
                            // Same lumped formula as in SaveDBLossCalculatorInputConfig: one loss
                            // from the total length and total watts, given to every device.
                            double zValue = (systemVoltage * systemVoltage) / circuitWattage;
                            double zWire = totalwireLength * 2 * (wireResistance / 1000);
                            double deviceFactor = zValue / (zValue + zWire);
                            double deviceFactordBValue = 20 * Math.Log10(deviceFactor);
                            double OveralldBValue = dburate + deviceFactordBValue;
                            deviceitem_dBLoss = dburate - OveralldBValue;
                            accumlateddBLoss += deviceitem_dBLoss;
                            deviceitem_dBAtDevice = dburate - accumlateddBLoss;
                            circuitdBLoss += deviceitem_dBLoss;
                        }
                        foreach (dBDevices device in circuitDetails.Devices)
                        {
                            DBLossDeviceSettings deviceConfig = new DBLossDeviceSettings()
                            {
                                Id = device.Id,
                                Sequence = device.Sequence,
                                DeviceType = device.DeviceType,
                                Wirelength = device.WireLength,
                                Watts = device.Watts,
                                DevicedBRating = device.DevicedBRating,
                                dBLoss = deviceitem_dBLoss,
                                dBAtDevice = device.DevicedBRating - deviceitem_dBLoss,
                                isCustom = device.isCustom
                            };
                            deviceConfigs.Add(deviceConfig);
                        }
                        circuitDetails.dBCalcType = DBCalcType.Lumpsum;
                    }
                }
                else
                {
                    // Any other calc type falls through with an empty device list and the seeded
                    // totals.
                    if (circuitDetails.dBCalcType == DBCalcType.PointToPoint)
                    {
                        if (circuitDetails.Devices.Count() > 0)
                        {
                            accumlateddBLoss = Constants.accumlateddBLoss;
                            circuitdBLoss = Constants.circuitdBLoss;
                            circuitWattage = Constants.circuitWattage;
                            totalwireLength = 0;
                            double previous = 0; 
                            circuitWattage = 0;
                            foreach (dBDevices circuitDevices in circuitDetails.Devices)
                            {
                                if (config.measurement == "metre")
                                {
                                    wirelength = circuitDevices.WireLength * 3.281f;
                                }
                                else
                                {
                                    wirelength = circuitDevices.WireLength;
                                }
                                totalwireLength += wirelength;
                                circuitWattage += circuitDevices.Watts;
                                // Running totals as in the save path, so the order of Devices
                                // changes every loss except the first.
                                double zValue = (systemVoltage * systemVoltage) / circuitWattage;
                                double zWire = totalwireLength * 2 * (wireResistance / 1000);
                                double deviceFactor = Math.Abs(circuitWattage) > double.Epsilon ? zValue / (zValue + zWire) : 1;
                                double deviceFactordBValue = 20 * Math.Log10(deviceFactor);
                                double OveralldBValue = circuitDevices.DevicedBRating + deviceFactordBValue;
                                deviceitem_dBLoss = circuitDevices.DevicedBRating - OveralldBValue;
                                accumlateddBLoss += deviceitem_dBLoss;
                                deviceitem_dBAtDevice = circuitDevices.DevicedBRating - deviceitem_dBLoss;
                                previous = deviceitem_dBLoss;
                                // The circuit loss ends up as the last device's loss, which covers
                                // the full run and all watts.
                                circuitdBLoss = previous;
                                DBLossDeviceSettings deviceConfig = new DBLossDeviceSettings()
                                {
                                    Id = circuitDevices.Id,
                                    Sequence = circuitDevices.Sequence,
                                    DeviceType = circuitDevices.DeviceType,
                                    Wirelength = circuitDevices.WireLength,
                                    Watts = circuitDevices.Watts,
                                    DevicedBRating = circuitDevices.DevicedBRating,
                                    dBLoss = deviceitem_dBLoss,
                                    dBAtDevice = deviceitem_dBAtDevice,
                                    isCustom = circuitDevices.isCustom
                                };
                                deviceConfigs.Add(deviceConfig);
                            }
                            circuitDetails.dBCalcType = DBCalcType.PointToPoint;
                        }
                    }
                }
                // Mutates the caller's circuits, which ExecuteCalculations and GetReportResponse
                // leave in place.
                circuitDetails.dBLoss = circuitdBLoss;
                circuitDetails.ConsumedWatts = circuitWattage;
                amplifierConsumedWatts = amplifierConsumedWatts + circuitDetails.ConsumedWatts;
                SpeakerCircuitConfig circuitConfig = new SpeakerCircuitConfig()
                {
                    Id = circuitDetails.Id,
                    Name = circuitDetails.Name,
                    MaxCircuitWatts = circuitDetails.MaxCircuitWattage,
                    ConsumedCircuitWatts = circuitWattage,
                    WireGaugeSize = circuitDetails.WireGaugeSize,
                    WireGaugeType = circuitDetails.WireGaugeType,
                    WireType = circuitDetails.WireType,
                    WireClass = circuitDetails.WireClass,
                    dBLoss = circuitDetails.dBLoss,
                    Devices = deviceConfigs.ToArray(),
                    dBCalcType = circuitDetails.dBCalcType,
                };
                circuitConfigs.Add(circuitConfig);
            }
            // Only these fields are filled. System voltage, system wattage, wire class,
            // measurement and amplifier details stay unset in what the strategy receives; the
            // losses it needs are already on each circuit and device.
            return new dBLossCalculationConfig()
            {
                BrandId = config.BrandId,
                AmplifierName = config.AmplifierName,
                AmplifierWatts = amplifierConsumedWatts,
                MaxdBLoss = config.MaximumdBLoss,
                CircuitsConfig = circuitConfigs.ToArray(),
                WireGaugeSize = config.WireGaugeSize,
                WireGaugeType = config.WireGaugeType,
                WireType = config.WireType,
                SerialNo = config.SerialNo
            };
        }

        /// <summary>
        /// GetReportResponse
        /// </summary>
        public List<dbLossCalcReportResponseViewModel> GetReportResponse(List<AmplifierAndDeviceViewModel> configs)
        {
            // One response per amplifier view model, in the order given.
            List<dbLossCalcReportResponseViewModel> responses = new List<dbLossCalcReportResponseViewModel>();
            foreach (AmplifierAndDeviceViewModel viewModel in configs)
            {
                List<SpeakerCircuitConfig> circuitConfigs = new List<SpeakerCircuitConfig>();
                // Runs the full calculation for this amplifier, which also writes dBLoss and
                // ConsumedWatts back onto viewModel.Circuits.
                var result = this.ExecuteCalculations(viewModel);
                foreach (SpeakerCircuitConfig circuit in result.Circuits)
                {
                    // Copies selected circuit fields into a new object; dBCalcType is not copied,
                    // so report circuits carry its default value.
                    SpeakerCircuitConfig circuitConfig = new SpeakerCircuitConfig()
                    {
                        ConsumedCircuitWatts = circuit.ConsumedCircuitWatts,
                        MaxCircuitWatts = circuit.MaxCircuitWatts,
                        Id = circuit.Id,
                        dBLoss = circuit.dBLoss,
                        Name = circuit.Name,
                        WireClass = circuit.WireClass,
                        Devices = GetDevices(circuit),
                        WireGaugeSize = circuit.WireGaugeSize,
                        WireGaugeType = circuit.WireGaugeType,
                        WireType = circuit.WireType
                    };
                    circuitConfigs.Add(circuitConfig);
                }
                // AmplifierDetails must not be null, as model number, name and id are read from
                // it. TotalMaximumdBLoss multiplies the per-circuit maximum by the circuit count,
                // so 3 dB over 4 circuits gives 12.
                dbLossCalcReportResponseViewModel response = new dbLossCalcReportResponseViewModel()
                {
                    Circuits = circuitConfigs,
                    SerialNo = viewModel.SerialNo,
                    AmplifierModel = viewModel.AmplifierDetails.ModelNumber,
                    AmplifierName = viewModel.AmplifierDetails.Name,
                    SystemVoltage = viewModel.SystemVoltage,
                    Id = viewModel.AmplifierDetails.Id,
                    BrandId = viewModel.BrandId,
                    SystemWattage = viewModel.SystemWattage,
                    NoOfCircuits = viewModel.Circuits.Length,
                    MaximumDbLoss=result.MaximumdBLoss,
                    OverallWatts=result.OverallWatts,
                    OveralldBLoss=result.OveralldBLoss,
                    TotalMaximumdBLoss=result.MaximumdBLoss*viewModel.Circuits.Length,
                    MeasurementType = viewModel.measurement,
                };
                responses.Add(response);
            }
            return responses;
        }
        /// <summary>
        /// Builds new device objects field by field, so report devices are separate instances from
        /// the calculation result; isCustom is not carried over.
        /// </summary>
        private DBLossDeviceSettings[] GetDevices(SpeakerCircuitConfig circuit)
        {
            List<DBLossDeviceSettings> devices = new List<DBLossDeviceSettings>();
            foreach (DBLossDeviceSettings item in circuit.Devices)
            {
                DBLossDeviceSettings device = new DBLossDeviceSettings()
                {
                    DeviceType = item.DeviceType,
                    DevicedBRating = item.DevicedBRating,
                    Id = item.Id,
                    Sequence = item.Sequence,
                    Watts = item.Watts,
                    dBLoss = item.dBLoss,
                    Wirelength = item.Wirelength,
                    dBAtDevice = item.dBAtDevice
                };
                devices.Add(device);
            }
            return devices.ToArray();
        }
        /// <summary>
        /// Summarises the strategy result. OverallWatts and OveralldBLoss are sums over circuits
        /// rounded to three places, TotalMaximumdBLoss is MaxdBloss times the circuit count, and
        /// Circuits is passed on as the same array.
        /// </summary>
        private CalculationResponseViewModel EnhanceCalculationOutput(DBLossCalculationResult overallResult)
        {
            return new CalculationResponseViewModel()
            {
                AmplifierName = overallResult.AmplifierName,
                SerialNo = overallResult.SerialNo,
                OverallWatts = GetOverallWattsByAmplifier(overallResult),
                OveralldBLoss = GetOverallDBLossByAmplifier(overallResult),
                MaximumdBLoss = overallResult.MaxdBloss,
                Circuits = overallResult.dBLossCircuits,
                TotalMaximumdBLoss = overallResult.MaxdBloss * overallResult.dBLossCircuits.Length
            };
        }

        /// <summary>
        /// GetOverallWattsByAmplifier
        /// </summary>
        private double GetOverallWattsByAmplifier(DBLossCalculationResult overallResult)
        {
            // Adds every circuit's consumed watts, including any seeded value on circuits without
            // devices.
            double overallWatts = 0;
            foreach (var circuit in overallResult.dBLossCircuits)
            {
                overallWatts += circuit.ConsumedCircuitWatts;
            }
            // Math.Round with no mode argument rounds midpoints to the nearest even digit.
            return Math.Round(overallWatts, 3);
        }

        /// <summary>
        /// GetOverallDBLossByAmplifier
        /// </summary>
        private double GetOverallDBLossByAmplifier(DBLossCalculationResult overallResult)
        {
            // A plain sum of circuit dB losses: circuits of 0.1079 and 0.2145 give 0.3224,
            // reported as 0.322.
            double overallDbLoss = 0;
            foreach (var circuit in overallResult.dBLossCircuits)
            {
                overallDbLoss += circuit.dBLoss;
            }
            return Math.Round(overallDbLoss, 3);
        }

        /// <summary>
        /// Get Device DBRating using Device Type,Watts,DevicedBRating
        /// </summary>
        public string GetDeviceDBRating(string deviceType, string watts, string devicedBRating)
        {
            // Passes the three strings to the store unchanged and returns its answer as JSON.
            return JsonConvert.SerializeObject(dbLossCalcCrudOperations.GetDeviceDBRating(deviceType, watts, devicedBRating));
        }
        public void DeleteCalculationDbLossCalculator(string calculationid, string serialno)
        {
            // Removes the saved entry that matches both the calculation id and the serial number.
            dbLossCalcCrudOperations.DeleteDbLossCalculationConfig(calculationid, serialno);
        }
        public string SaveOldDBLossProjects(ExportImportProjectInfo<List<dBLossCalculationConfig>> config)
        {
            // Uses the first entry's brand, or 0 when the list is null or empty, whereas
            // SaveDBLossCalculatorInputConfig uses the last amplifier's brand.
            int brandid = config?.ExportInputConfig?.Count > 0 ? config.ExportInputConfig[0].BrandId : 0;
            // config itself must not be null here, since ProjectId is read from it.
            string res = commonCrudOperations.GetCalculationId(config.ProjectId, brandid, CalculatorType.dBLoss);
            config.CalculationId = res;
            // Saves the configs as given, without recomputing losses or assigning new serial
            // numbers.
            return JsonConvert.SerializeObject(dbLossCalcCrudOperations.SaveDBLossCalculatorInputConfig(config));
        }
    }
}
