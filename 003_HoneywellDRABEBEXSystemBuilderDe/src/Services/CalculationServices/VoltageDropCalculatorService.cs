/*
 * Runs voltage-drop calculations for notification appliance circuits and wraps the stored data
 * that goes with them, such as device settings, power supplies, saved calculations and imported
 * projects. For a live calculation, ExecuteCalculations first has EnhanceInputConfig compute
 * per-device voltages and circuit totals, then hands the result to a calculation strategy and
 * reshapes its output. For saving, GetCalculattionConfig does a similar per-device walk for every
 * power source and attaches a calculation id from the common CRUD layer. Hot-fire imports check
 * that only one brand is present and that the user may access it before they reach that same save
 * path. The voltage-drop CRUD object is shared by the service and its strategy.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Newtonsoft.Json;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDrop;
using System.Collections.Generic;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDropCalc;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDrop;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using System;
using Microsoft.AspNetCore.Http;
using System.Linq;
using System.IO;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDropCalculator;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.CalculationServices
{

    /// <summary>
    /// Voltage Drop Calculator Service
    /// </summary>
    /// <seealso cref="Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces.IVoltageDropCalculatorService" />
    public class VoltageDropCalculatorService : IVoltageDropCalculatorService
    {

        /// <summary>
        /// The voltage drop curd operations
        /// </summary>
        private IVoltageDropCrudOperations voltageDropCrudOperations;

        /// <summary>
        /// The calculation strategy
        /// </summary>
        private IBaseCalculationStrategy CalculationStrategy;

        /// <summary>
        /// The common curd operations
        /// </summary>
        private ICommonCrudOperations commonCrudOperations;

        /// <summary>
        /// The common service
        /// </summary>
        private ICommonService commonService;

        /// <summary>
        /// Initializes a new instance of the <see cref="VoltageDropCalculatorService"/> class.
        /// </summary>
        /// <param name="voltageDropCurdOperations">The voltage drop curd operations.</param>
        /// <param name="commonCrudOperations">The common crud operations.</param>
        /// <param name="commonService">The common service.</param>
        public VoltageDropCalculatorService(IVoltageDropCrudOperations voltageDropCurdOperations, ICommonCrudOperations commonCrudOperations, ICommonService commonService)
        {
            // The same CRUD instance is passed to the strategy on the next line, so the service
            // and the strategy read and write through one data-access object.
            voltageDropCrudOperations = voltageDropCurdOperations;
            // The strategy is built here rather than injected, so it is always a
            // VoltageDropCalcStrategy tied to the CRUD object stored above.
            CalculationStrategy = new VoltageDropCalcStrategy(voltageDropCrudOperations);
            this.commonCrudOperations = commonCrudOperations;
            this.commonService = commonService;
        }

        /// <summary>
        /// Gets the device setting.
        /// </summary>
        /// <returns></returns>
        public string GetDeviceSetting()
        {
            // Returns the data layer's device settings as a JSON string; the caller receives text,
            // not objects.
            return JsonConvert.SerializeObject(voltageDropCrudOperations.GetDeviceSetting());
        }

        /// <summary>
        /// Gets the device setting current.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <param name="tone">The tone.</param>
        /// <param name="volume">The volume.</param>
        /// <param name="candela">The candela.</param>
        /// <param name="pattern">The pattern.</param>
        /// <param name="deviceCurrent">The device current.</param>
        /// <returns></returns>
        public string GetDeviceSettingCurrent(string deviceType, string tone, string volume, string candela, string pattern, string deviceCurrent)
        {
            // All six filters go to the data layer unchanged; the matching current data comes back
            // serialized to JSON.
            return JsonConvert.SerializeObject(voltageDropCrudOperations.GetDeviceSettingCurrent(deviceType, tone, volume, candela, pattern, deviceCurrent));
        }

        /// <summary>
        /// Gets the power supply details.
        /// </summary>
        /// <param name="brandId">The brand identifier.</param>
        /// <returns></returns>
        public string GetPowerSupplyDetails(int brandId)
        {
            // Power supplies are looked up by brand id and returned as JSON text.
            return JsonConvert.SerializeObject(voltageDropCrudOperations.GetPowerSupplyDetails(brandId));
        }

        /// <summary>
        /// Executes the calculations.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <returns></returns>
        public CalculationResponseViewModel ExecuteCalculations(CircuitAndDeviceViewModel config)
        {

            // Turns the view model into a calculation config that already holds per-device
            // voltages, circuit drops and current totals; the strategy works on this prepared
            // config.
            var actualConfig = this.EnhanceInputConfig(config);

            // The 'as' cast yields null if the strategy returns a result of another type.
            var result = CalculationStrategy.ExecuteCalculation(actualConfig) as VoltageDropCalculationResult;

            // Copies the serial number, power source name and circuits, and adds the summed
            // current across all circuits.
            return EnhanceCalculationOutput(result);
        }


        /// <summary>
        /// Gets the voltage drop input configuration.
        /// </summary>
        /// <param name="calculationId">The calculation identifier.</param>
        /// <returns></returns>
        public ExportImportProjectInfo<List<VoltageDropCalculationConfig>> GetVoltageDropInputConfig(string calculationId)
        {
            // Pass-through to the data layer; the lookup is by calculation id.
            return voltageDropCrudOperations.GetVoltageDropInputConfig(calculationId);
        }

        /// <summary>
        /// Gets the voltage drop calculations list.
        /// </summary>
        /// <param name="projetId">The projet identifier.</param>
        /// <returns></returns>
        public List<CalculationViewModel> GetVoltageDropCalculationsList(string projetId)
        {
            // Pass-through to the data layer; the calculations are listed by project id.
            return voltageDropCrudOperations.GetVoltageDropCalculationsList(projetId);
        }

        /// <summary>
        /// Imports the voltage drop input configuration.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <returns></returns>
        public string ImportVoltageDropInputConfig(VoltageDropCalculatorDBConfig config)
        {
            // Collects the serial numbers already handed out in this loop so each later request
            // can be given the numbers taken so far.
            List<int> serialNoList = new List<int>();
            // A new Guid becomes the import's id before any serial numbers are requested, because
            // the id is passed with each request.
            config.Id = Guid.NewGuid().ToString();
            foreach (var voltageDrop in config.voltageDropCalculationConfigs)
            {
                // Asks for one serial number (count 1) for this calculator type, project and new
                // id, and takes the first entry of the returned list.
                string serialNo = commonCrudOperations.GetUniqueSerialNumberList(CalculatorType.VoltageDrop, config.ProjectId, config.Id, serialNoList, 1)[0];
                // The number is stored as an int so the next loop pass sends it as already used.
                serialNoList.Add(CommonHelper.ToInt32(serialNo));
                voltageDrop.SerialNo = serialNo.ToString();
            }


            // The config, now holding a new id and one serial number per entry, is saved by the
            // data layer, whose string result is returned.
            return voltageDropCrudOperations.ImportVoltageDropInputConfig(config);
        }


        /// <summary>
        /// Saves the voltage drop input configuration.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <returns></returns>
        public string SaveVoltageDropInputConfig(ExportImportProjectInfo<List<CircuitAndDeviceViewModel>> config)
        {
            // Recomputes every power source's circuits and device voltages and fetches a
            // calculation id before anything is saved.
            var calculatonConfig = GetCalculattionConfig(config.ExportInputConfig, config.ProjectId);
            // Refresh is not set by GetCalculattionConfig, so it is copied from the request here
            // before saving.
            calculatonConfig.Refresh = config.Refresh;
            return JsonConvert.SerializeObject(voltageDropCrudOperations.SaveVoltageDropInputConfig(calculatonConfig));
        }


        /// <summary>
        /// Gets the calculattion configuration.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <param name="projectId">The project identifier.</param>
        /// <returns></returns>
        private ExportImportProjectInfo<List<VoltageDropCalculationConfig>> GetCalculattionConfig(List<CircuitAndDeviceViewModel> config, string projectId)
        {
            // Reset to zero for each power source inside the loop; it builds the total current of
            // all circuits for the current source.
            float powerSourceCurrentDrawn = 0f;

            // Holds one calculation config per input power source, in input order.
            var result = new List<VoltageDropCalculationConfig>();

            // This list is cleared for each power source and copied out with ToArray, so each
            // calculation config keeps its own array.
            var circuitConfig = new List<NacCircuitConfig>();
            // Stays 0 when the input list is empty; otherwise it ends up as the brand of the last
            // power source and is used for the calculation id.
            var brandId = 0;
            foreach (var config1 in config)
            {
                // The data layer works out rush current for the input, and the rest of the loop
                // uses the config it returns.
                var newConfig = voltageDropCrudOperations.CalculateRushCurrent(config1);
                brandId = newConfig.BrandId;
                circuitConfig.Clear();
                powerSourceCurrentDrawn = 0f;

                // int.Parse throws a FormatException if the gauge size value is not numeric, so
                // one bad entry stops the whole save.
                WireGauge wireGauge = new WireGauge { WireGaugeSize = int.Parse(newConfig.WireGaugeSize.Value), GaugeType = (WireGaugeType)(int)newConfig.WireGaugeType?.Id, Wiretype = (WireType)(int)newConfig.WireType?.Id };

                // One resistance per power source, taken from its gauge size, gauge type and wire
                // type, is used for every circuit under it.
                var gaugeResistance = wireGauge.GetWireGuageResistance();

                // A power source with no circuits still produces a config, with no circuits and
                // zero current drawn.
                if (newConfig.Circuits != null)
                    foreach (var circuit in newConfig.Circuits)
                    {
                        // Each circuit starts again from the nominal voltage and loses voltage
                        // device by device, in array order.
                        double remainingVoltage = newConfig.NominalVoltage;

                        List<VoltageDropDeviceSettings> deviceConfig = new();
                        float circuitCurrentDrawn = 0f;
                        double voltageConsumed = 0;
                        float deviceCurrent = 0;
                        float wirelength = 0;

                        foreach (var device in circuit.Devices)
                        {
                            // Distances given in metres are changed to feet (times 3.281); any
                            // other measurement value is used as it is.
                            if (newConfig.measurement == "metre")
                            {
                                wirelength = device.Distance * 3.281f;
                            }
                            else
                            {
                                wirelength = device.Distance;
                            }
                            circuitCurrentDrawn += device.CurrentDrawn;
                            // Current through this wire segment is the sum of this device and
                            // every device with a higher or equal sequence. For example, with
                            // devices at sequences 1, 2 and 3 drawing 0.1, 0.2 and 0.3 A, sequence
                            // 2 gives 0.5 A.
                            deviceCurrent = GetDeviceCurrent(circuit.Devices, device.Sequence);
                            // The first-sequence device uses the fixed
                            // Constants.FirstDeviceDistance; every other device uses twice its
                            // length, for the out-and-back run of the wire.
                            float totalDistance = device.Sequence == Constants.DeviceFirstSequenceNumber ? Constants.FirstDeviceDistance : wirelength * 2;
                            // The drop is resistance times current times distance over 1000,
                            // rounded to 4 places. For example, 2.5 × 0.5 A × 100 / 1000 gives
                            // 0.125 V.
                            var voltageDrop = Math.Round(gaugeResistance * deviceCurrent * totalDistance / 1000, 4);
                            // The voltage shown for the device is rounded to 2 places with
                            // banker's rounding, while the running remainder below keeps 4 places
                            // so rounding does not pile up.
                            voltageConsumed = Math.Round((remainingVoltage - voltageDrop), 2, MidpointRounding.ToEven);
                            var deviceVoltageDetails = new VoltageDropDeviceSettings { Id = device.Id, Sequence = device.Sequence, DeviceType = device.DeviceType, Distance = device.Distance, Candela = device.Candela, Pattern = device.Pattern, Volume = device.Volume, Tone = device.Tone, CurrentDrawn = device.CurrentDrawn, Voltage = voltageConsumed, isCustom = device.isCustom };
                            remainingVoltage = Math.Round((remainingVoltage - voltageDrop), 4);
                            deviceConfig.Add(deviceVoltageDetails);
                        }

                        // The circuit's total current is the plain sum of its device currents.
                        circuit.CircuitCurrentDrawn = circuitCurrentDrawn;
                        // The circuit drop is nominal minus the voltage of the last device in the
                        // array. For example, 24 V nominal with 22.75 V at the last device gives
                        // 1.25; an empty circuit gives 0.
                        circuit.VoltageDrop = circuit.Devices.Length > 0 ? Math.Round((newConfig.NominalVoltage - voltageConsumed), 3) : 0.0;
                        powerSourceCurrentDrawn += circuit.CircuitCurrentDrawn;
                        // Gauge settings come from the circuit here. The allowed maximum drop is
                        // nominal minus minimum device voltage, e.g. 24 − 16 = 8.
                        var config2 = new NacCircuitConfig { Id = circuit.Id, Name = circuit.Name, CircuitMaxCurrent = circuit.Amps, WireGaugeSize = circuit.WireGaugeSize, WireGaugeType = circuit.WireGaugeType, WireType = circuit.WireType, WireClass = circuit.WireClass, CircuitCurrentDrawn = (float)Math.Round(circuit.CircuitCurrentDrawn, 3), VoltageDrop = circuit.VoltageDrop, RushCurrent = circuit.RushCurrent, Devices = deviceConfig.ToArray(), voltCalcType = circuit.voltCalcType, MaxVoltageDrop = Math.Round(newConfig.NominalVoltage - newConfig.MinimumDeviceVoltage, 2) };
                        circuitConfig.Add(config2);

                    }

                // The source total current comes from the circuit loop; the rest is copied from
                // the config returned by CalculateRushCurrent.
                var calculationConfig = new VoltageDropCalculationConfig { BrandId = newConfig.BrandId, SerialNo = newConfig.SerialNo, PowerSourceName = newConfig.PowerSourceName, PowerSupplyDetails = newConfig.PowerSupplyDetails, PowerSourceCurrentDrawn = powerSourceCurrentDrawn, CircuitsConfig = circuitConfig.ToArray(), MinimumDeviceVoltage = newConfig.MinimumDeviceVoltage, NominalVoltage = newConfig.NominalVoltage, WireClass = newConfig.WireClass, WireGaugeSize = newConfig.WireGaugeSize, WireGaugeType = newConfig.WireGaugeType, WireType = newConfig.WireType, measurement = newConfig.measurement };
                result.Add(calculationConfig);
            }

            var exportConfig = new ExportImportProjectInfo<List<VoltageDropCalculationConfig>>() { ExportInputConfig = result };

            // A single calculation id is asked for with the project and the last brand seen, and
            // it covers every power source in the export.
            var calcualtionId = commonCrudOperations.GetCalculationId(projectId, brandId, CalculatorType.VoltageDrop);
            exportConfig.CalculationId = calcualtionId;
            exportConfig.ProjectId = projectId;
            return exportConfig;
        }


        /// <summary>
        /// Gets the report response.
        /// </summary>
        /// <param name="configs">The configs.</param>
        /// <returns></returns>
        public List<VoltageDropCalcReportResponseViewModel> GetReportResponse(List<CircuitAndDeviceViewModel> configs)
        {
            // One report entry is made per input power source, in input order.
            var result = new List<VoltageDropCalcReportResponseViewModel>();

            foreach (var config in configs)
            {
                var circuits = new List<CircuitDetails>();
                // Runs the full calculation for this power source, so the report shows freshly
                // computed voltages rather than stored ones.
                var newResult = ExecuteCalculations(config);

                // Power source header fields come from the input config, not the calculation
                // result; NoOfCircuits counts the input circuits.
                PowerSourceViewModel powerSource = new()
                {
                    PowerSourceName = config.PowerSupplyDetails.Name,
                    Id = config.PowerSupplyDetails.Id,
                    MinimumDeviceVoltage = config.MinimumDeviceVoltage,
                    NoOfCircuits = config.Circuits.Length,
                    NominalVoltage = config.NominalVoltage,
                    PowerSourceModel = config.PowerSupplyDetails.ModelNumber,
                    MeasurementType = config.measurement
                };

                foreach (var circuit in newResult.Circuits)
                {
                    // Amps is filled with the circuit's maximum current.
                    CircuitDetails config1 = new CircuitDetails { voltCalcType = circuit.voltCalcType, Amps = circuit.CircuitMaxCurrent, WireGaugeSize = circuit.WireGaugeSize, WireGaugeType = circuit.WireGaugeType, WireType = circuit.WireType, CircuitCurrentDrawn = circuit.CircuitCurrentDrawn, Id = circuit.Id, Name = circuit.Name, VoltageDrop = circuit.VoltageDrop, RushCurrent = circuit.RushCurrent, WireClass = circuit.WireClass };

                    // Each computed device is copied into the report's device view model, which
                    // carries the calculated voltage.
                    config1.Devices = GetDevices(circuit);

                    circuits.Add(config1);
                }

                VoltageDropCalcReportResponseViewModel powerSourceResult = new();
                powerSourceResult.Circuits = circuits;
                powerSourceResult.SerialNo = config.SerialNo;
                powerSourceResult.PowerSourceName = config.PowerSupplyDetails.Name;
                powerSourceResult.Powersource = powerSource;
                powerSourceResult.BrandId = config.BrandId;

                result.Add(powerSourceResult);
            }
            return result;
        }

        /// <summary>
        /// Gets the devices.
        /// </summary>
        /// <param name="circuit">The circuit.</param>
        /// <returns></returns>
        private DevicesViewModel[] GetDevices(NacCircuitConfig circuit)
        {
            // The result has the same order and count as circuit.Devices; isCustom is not copied
            // to the view model.
            List<DevicesViewModel> devices = new();


            foreach (var device in circuit.Devices)
            {
                var devicesData = new DevicesViewModel
                {
                    Candela = device.Candela,
                    CurrentDrawn = device.CurrentDrawn,
                    DeviceType = device.DeviceType,
                    Distance = device.Distance,
                    Id = device.Id,
                    Tone = device.Tone,
                    Pattern = device.Pattern,
                    Sequence = device.Sequence,
                    Volume = device.Volume,
                    Voltage = device.Voltage
                };

                devices.Add(devicesData);
            }


            return devices.ToArray();
        }

        /// <summary>
        /// Enhances the input configuration.
        /// </summary>
        /// <param name="config1">The config1.</param>
        /// <returns></returns>
        private CalculationConfig EnhanceInputConfig(CircuitAndDeviceViewModel config1)
        {
            // Rush current is filled in first, and every later step reads the returned config, not
            // the input.
            var config = voltageDropCrudOperations.CalculateRushCurrent(config1);

            float powerSourceCurrentDrawn = 0f;

            List<NacCircuitConfig> circuitConfig = new List<NacCircuitConfig>();

            // Here the gauge type and wire type ids are cast directly, and int.Parse throws on a
            // non-numeric gauge size.
            WireGauge wireGauge = new WireGauge { WireGaugeSize = int.Parse(config.WireGaugeSize.Value), GaugeType = (WireGaugeType)config.WireGaugeType.Id, Wiretype = (WireType)config.WireType.Id };

            var gaugeResistance = wireGauge.GetWireGuageResistance();

            // Each circuit is handled by its voltCalcType; a circuit with any other type, or with
            // no devices, keeps zero current and an empty device list.
            foreach (var circuit in config.Circuits)
            {
                // The remaining voltage starts at nominal for each circuit; only the
                // point-to-point branch lowers it device by device.
                double remainingVoltage = config.NominalVoltage;

                List<VoltageDropDeviceSettings> deviceConfig = new();
                float circuitCurrentDrawn = 0f;
                double voltageConsumed = 0;
                float deviceCurrent = 0;
                float wirelength = 0;

                // Point-to-point: each device's drop uses the current downstream of it and twice
                // its own length, and the drops add up along the array.
                if (voltCalcType.pointToPoint == circuit.voltCalcType)
                {
                    if (circuit.Devices.Count() > 0)
                    {
                        foreach (var device in circuit.Devices)
                        {

                            if (config.measurement == "metre")
                            {
                                wirelength = device.Distance * 3.281f;
                            }
                            else
                            {
                                wirelength = device.Distance;
                            }
                            circuitCurrentDrawn += device.CurrentDrawn;
                            deviceCurrent = GetDeviceCurrent(circuit.Devices, device.Sequence);
                            // Unlike the save path, the first-sequence device also uses twice its
                            // own length rather than a fixed distance.
                            float totalDistance = wirelength * 2;
                            var voltageDrop = Math.Round(gaugeResistance * deviceCurrent * totalDistance / 1000, 4);
                            voltageConsumed = Math.Round((remainingVoltage - voltageDrop), 2, MidpointRounding.ToEven);
                            var deviceVoltageDetails = new VoltageDropDeviceSettings { Id = device.Id, Sequence = device.Sequence, DeviceType = device.DeviceType, Distance = device.Distance, Candela = device.Candela, Pattern = device.Pattern, Volume = device.Volume, Tone = device.Tone, CurrentDrawn = device.CurrentDrawn, Voltage = voltageConsumed, isCustom = device.isCustom };
                            remainingVoltage = Math.Round((remainingVoltage - voltageDrop), 4);
                            deviceConfig.Add(deviceVoltageDetails);
                        }
                    }
                }
                else if (voltCalcType.nLoad == circuit.voltCalcType)
                {
                    // n-load: every device's drop uses the whole circuit length, doubled, together
                    // with the current downstream of that device.
                    if (circuit.Devices.Count() > 0)
                    {
                        // The total length is the sum of all device distances, changed to feet
                        // afterwards if the measurement is metres.
                        double totalWireLength = 0;
                        for (int i = 0; i < circuit.Devices.Count(); i++)
                        {
                            totalWireLength += circuit.Devices[i].Distance;
                        }
                        totalWireLength = config.measurement == "metre" ? (totalWireLength * 3.281f) : totalWireLength;
                        foreach (var device in circuit.Devices)
                        {

                            if (config.measurement == "metre")
                            {
                                wirelength = device.Distance * 3.281f;
                            }
                            else
                            {
                                wirelength = device.Distance;
                            }
                            circuitCurrentDrawn += device.CurrentDrawn;
                            deviceCurrent = GetDeviceCurrent(circuit.Devices, device.Sequence);
                            // remainingVoltage is not lowered in this loop, so each device's
                            // voltage is nominal minus its own drop, not minus the drops of
                            // earlier devices.
                            var voltageDrop = Math.Round(gaugeResistance * deviceCurrent * totalWireLength * 2 / 1000, 4);
                            voltageConsumed = Math.Round((remainingVoltage - voltageDrop), 2, MidpointRounding.ToEven);
                            var deviceVoltageDetails = new VoltageDropDeviceSettings { Id = device.Id, Sequence = device.Sequence, DeviceType = device.DeviceType, Distance = device.Distance, Candela = device.Candela, Pattern = device.Pattern, Volume = device.Volume, Tone = device.Tone, CurrentDrawn = device.CurrentDrawn, Voltage = voltageConsumed, isCustom = device.isCustom };
                            deviceConfig.Add(deviceVoltageDetails);
                        }
                        // After the loop, the current for Constants.DeviceFirstSequenceNumber is
                        // the sum over devices with that sequence or a higher one.
                        deviceCurrent = GetDeviceCurrent(circuit.Devices, Constants.DeviceFirstSequenceNumber);
                        {
                            // This result replaces voltageConsumed from the loop, so the circuit
                            // drop computed after the branches uses it and not the last device's
                            // value.
                            var voltageDrop = CaculateVoltage(gaugeResistance, deviceCurrent, totalWireLength);
                            voltageConsumed = Math.Round((remainingVoltage - voltageDrop), 2, MidpointRounding.ToEven);
                        }
                    }
                }
                else if (voltCalcType.centralLoad == circuit.voltCalcType)
                {
                    // Central load: one drop for the whole circuit, worked out from the full
                    // length and the current from the first sequence on.
                    if (circuit.Devices.Count() > 0)
                    {
                        double totalWireLength = 0;
                        for (int i = 0; i < circuit.Devices.Count(); i++)
                        {
                            totalWireLength += circuit.Devices[i].Distance;
                        }
                        totalWireLength = config.measurement == "metre" ? (totalWireLength * 3.281f) : totalWireLength;
                        deviceCurrent = GetDeviceCurrent(circuit.Devices, Constants.DeviceFirstSequenceNumber);
                        {
                            // Halving CaculateVoltage cancels its doubling, giving resistance ×
                            // current × length / 1000. For example, 2.5 × 1 A × 200 / 1000 gives
                            // 0.5 V.
                            var voltageDrop = CaculateVoltage(gaugeResistance, deviceCurrent, totalWireLength) / 2;
                            voltageConsumed = Math.Round((remainingVoltage - voltageDrop), 2, MidpointRounding.ToEven);
                        }
                        foreach (var device in circuit.Devices)
                        {
                            circuitCurrentDrawn += device.CurrentDrawn;
                            // The circuit drop is calculated above, so every device gets that
                            // same voltage.
                            deviceConfig.Add(new VoltageDropDeviceSettings { Id = device.Id, Sequence = device.Sequence, DeviceType = device.DeviceType, Distance = device.Distance, Candela = device.Candela, Pattern = device.Pattern, Volume = device.Volume, Tone = device.Tone, CurrentDrawn = device.CurrentDrawn, Voltage = voltageConsumed, isCustom = device.isCustom });
                        }
                    }
                }

                // Writes the totals back onto the rush-current config's circuit as well as into
                // the new NacCircuitConfig below.
                circuit.CircuitCurrentDrawn = circuitCurrentDrawn;
                // For n-load and central load, voltageConsumed is the single circuit figure from
                // after the loop; for point-to-point it is the last device's voltage.
                circuit.VoltageDrop = circuit.Devices.Length > 0 ? Math.Round((config.NominalVoltage - voltageConsumed), 3) : 0.0;
                powerSourceCurrentDrawn += circuit.CircuitCurrentDrawn;
                // Unlike the save path, WireGaugeSize comes from the power source config, not the
                // circuit.
                var config2 = new NacCircuitConfig { Id = circuit.Id, Name = circuit.Name, CircuitMaxCurrent = circuit.Amps, WireGaugeSize = config.WireGaugeSize, WireGaugeType = circuit.WireGaugeType, WireType = circuit.WireType, WireClass = circuit.WireClass, CircuitCurrentDrawn = (float)Math.Round(circuit.CircuitCurrentDrawn, 3), VoltageDrop = circuit.VoltageDrop, RushCurrent = circuit.RushCurrent, Devices = deviceConfig.ToArray(), voltCalcType = circuit.voltCalcType, MaxVoltageDrop = Math.Round(config.NominalVoltage - config.MinimumDeviceVoltage, 2) };
                circuitConfig.Add(config2);

            }

            // Only the fields set here reach the strategy; minimum and nominal voltage, wire class
            // and measurement stay at their defaults in this object.
            return new VoltageDropCalculationConfig { SerialNo = config.SerialNo, BrandId = config.BrandId, PowerSupplyDetails = config.PowerSupplyDetails, PowerSourceName = config.PowerSourceName, PowerSourceCurrentDrawn = powerSourceCurrentDrawn, CircuitsConfig = circuitConfig.ToArray(), WireGaugeSize = config.WireGaugeSize, WireGaugeType = config.WireGaugeType, WireType = config.WireType };
        }

        /// <summary>
        /// Calculates the voltage.
        /// </summary>
        /// <param name="resistance">The resistance.</param>
        /// <param name="deviceCurrent">The device current.</param>
        /// <param name="totalwirelength">The totalwirelength.</param>
        /// <returns></returns>
        private double CaculateVoltage(double resistance, float deviceCurrent, double totalwirelength)
        {
            // Drop for a doubled run: resistance × current × length × 2 / 1000, rounded to 4
            // places. For example, 2.5 × 0.5 A × 100 ft gives 0.25 V.
            return Math.Round(resistance * deviceCurrent * totalwirelength * 2 / 1000, 4);
        }

        /// <summary>
        /// Gets the device current.
        /// </summary>
        /// <param name="devices">The devices.</param>
        /// <param name="sequence">The sequence.</param>
        /// <returns></returns>
        private float GetDeviceCurrent(DevicesViewModel[] devices, int sequence)
        {
            // Returns 0 if no device has a sequence at or above the given one, or if the array is
            // empty.
            float current = 0.0f;

            foreach (var device in devices)
            {
                // Devices are compared by sequence value, not array position, so array order does
                // not change the sum.
                if (device.Sequence >= sequence)
                {
                    current += device.CurrentDrawn;
                }


            }
            return current;
        }

        /// <summary>
        /// Enhances the calculation output.
        /// </summary>
        /// <param name="overallResult">The overall result.</param>
        /// <returns></returns>
        private CalculationResponseViewModel EnhanceCalculationOutput(VoltageDropCalculationResult overallResult)
        {
            // Circuits from the strategy result are passed on as they are; only the total current
            // is newly derived.
            return new CalculationResponseViewModel
            {
                SerialNo = overallResult.SerialNo,
                PowerSourceName = overallResult.PowerSourceName,
                OverallCurrentDrawn = GetOverallDrawnByPowerSource(overallResult),
                Circuits = overallResult.Circuits
            };
        }

        /// <summary>
        /// Gets the overall drawn by power source.
        /// </summary>
        /// <param name="overallResult">The overall result.</param>
        /// <returns></returns>
        private double GetOverallDrawnByPowerSource(VoltageDropCalculationResult overallResult)
        {
            // Summed as a float and rounded to 3 places at the end; no circuits gives 0.
            float overallCurrentDrawn = 0;

            foreach (var circuit in overallResult.Circuits)
            {
                overallCurrentDrawn += circuit.CircuitCurrentDrawn;
            }
            return Math.Round(overallCurrentDrawn, 3);
        }

        /// <summary>
        /// Imports the hot fire project.
        /// </summary>
        /// <param name="formFile">The form file.</param>
        /// <param name="projectId">The project identifier.</param>
        /// <returns></returns>
        public ExportImportProjectInfo<List<VoltageDropCalculationConfig>> ImportHotFireProject(IFormFile formFile, string projectId)
        {
            // The data layer reads the uploaded file and returns one config per power source found
            // in it.
            var result = voltageDropCrudOperations.ImportHotFireProject(projectId, formFile);
            if (result != null && result.Count > 0)
            {
                var brandId = result[0].BrandId;
                // Every power source must share the first one's brand, or the import is rejected
                // before any access check.
                var isSameBrand = result.TrueForAll(x => x.BrandId == brandId);
                if (!isSameBrand)
                {
                    throw new InvalidDataException($"Imported project is having multiple brands");
                }

                // The single brand is checked against the user's access; failing either check
                // throws InvalidDataException.
                var hasAccess = commonCrudOperations.CheckAccessForBrand(brandId);
                if (!hasAccess)
                {
                    throw new InvalidDataException($"User does not have access to the brand in the imported project");
                }
            }

            // An empty result skips both checks, and GetCalculattionConfig then builds an export
            // with no entries and brand 0.
            return GetCalculattionConfig(result, projectId);

        }

        /// <summary>
        /// Saves the hot fire project.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="powerSourceList">The power source list.</param>
        /// <returns></returns>
        /// <exception cref="System.IO.InvalidDataException">No Calculations are imported</exception>
        public string SaveHotFireProject(string projectId, List<ViewModels.VoltageDrop.HotFireExport.HotFirePowerSource> powerSourceList)
        {
            // Turns the hot-fire power source list into circuit view models for the project.
            var result = voltageDropCrudOperations.ImportHotFireData(projectId, powerSourceList);
            ExportImportProjectInfo<List<CircuitAndDeviceViewModel>> config = new ExportImportProjectInfo<List<CircuitAndDeviceViewModel>>();
            if (result != null && result.Count > 0)
            {
                config.ProjectId = projectId;
                config.ExportInputConfig = result;
            }
            else
            {
                // An empty or null conversion result is rejected here, so the save below runs only
                // when at least one calculation was produced.
                throw new InvalidDataException("No Calculations are imported");
            }

            // Uses the normal save path, which recomputes voltages and gets a calculation id;
            // Refresh keeps its default value.
            return SaveVoltageDropInputConfig(config);
        }

        /// <summary>
        /// Deletes the calculation voltage drop calculator.
        /// </summary>
        /// <param name="calculationid">The calculationid.</param>
        /// <param name="serialno">The serialno.</param>
        public void DeleteCalculationVoltageDropCalculator(string calculationid, string serialno)
        {
            // Deletes a single stored calculation entry, found by calculation id and serial
            // number.
            this.voltageDropCrudOperations.DeleteVoltageDropCalculationConfig(calculationid, serialno);
        }


        /// <summary>
        /// Saves the old Voltage Drop project.
        /// </summary>
        /// <param name="config">The config.</param>
        /// <returns>
        /// Save the calculation
        /// </returns>
        public string SaveOldVoltageDropProject(ExportImportProjectInfo<List<VoltageDropCalculationConfig>> config)
        {
            // The brand comes from the first entry, or 0 when the list is missing or empty; unlike
            // the other save, nothing is recomputed.
            var brandId = config?.ExportInputConfig?.Count > 0 ? config.ExportInputConfig[0].BrandId : 0;
            // The calculation id is fetched for the project and that brand, and it replaces any id
            // already in the config.
            var calcualtionId = commonCrudOperations.GetCalculationId(config.ProjectId, brandId, CalculatorType.VoltageDrop);
            config.CalculationId = calcualtionId;
            // The config is saved as supplied, and the data layer's result is returned serialized
            // to JSON.
            return JsonConvert.SerializeObject(voltageDropCrudOperations.SaveVoltageDropInputConfig(config));
        }

    }
}
