/*
 * Calculates SBUS bandwidth use for devices on a chosen panel and manages saved SBUS calculations.
 * For each request it loads the panel device details for a brand and panel variant, then scales
 * each device's three capacities and the panel buffer down by 100. The results go to the injected
 * ISbusCalculationStrategy. ExecuteCalculations runs the strategy once per SBUS entry, and
 * GetReportResponse reuses those results to build one report row per entry. Save assigns a
 * calculation id first; the other methods pass through to the crud operations, mostly returning
 * JSON.
 */
using System.Collections.Generic;
using System.Linq;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.SBUSCalculator;
using Newtonsoft.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services {
    /// <summary>
    /// The crud operations and the calculation strategy are both supplied by the caller, so
    /// bandwidth rules live in the strategy, not in this class.
    /// </summary>
    public class SbusCalculatorService : ISBUSCalculatorService {
        private readonly ISbusCrudOperations _sbusCrudOperations;
        /// <summary>
        /// Not readonly, but it is assigned only in the constructor.
        /// </summary>
        private ISbusCalculationStrategy calculationStrategy;
        private readonly ICommonCrudOperations _commonCrudOperations;

        public SbusCalculatorService(
            ISbusCrudOperations SBUSCrudOperations,
            ISbusCalculationStrategy sBUSCalculationStrategy, ICommonCrudOperations commonCrudOperations) {
            this._sbusCrudOperations = SBUSCrudOperations;
            this.calculationStrategy = sBUSCalculationStrategy;
            _commonCrudOperations = commonCrudOperations;
        }

        /// <summary>
        /// Calculate Bandwidth consumed for the device
        /// </summary>
        /// <param name="brandId">brand Id</param>
        /// <param name="panelVariantId">panel variant id</param>
        /// <param name="deviceInputConfig">device and Quantity</param>
        /// <returns>calculation result of bandwidth</returns>
        public string CalculateBandwidthPercentage(
            int brandId, int panelVariantId, DeviceInputConfig deviceInputConfig) {
            // Panel device details are fetched again on every call; nothing is cached between
            // requests.
            PanelDeviceIDetails panelDeviceIDetails =
                 this._sbusCrudOperations.GetPanelDeviceDetails(brandId, panelVariantId);
            // If the device id is not among the panel's devices, the method returns an empty
            // string instead of JSON.
            DeviceDetail deviceDetails = panelDeviceIDetails.DeviceDetails.FirstOrDefault(
                a => a.DeviceId == deviceInputConfig.DeviceId);
            if (deviceDetails == null) {
                return string.Empty;
            }
            // The device name and description come from the caller's input, while the capacities
            // and max quantity come from the panel data.
            DeviceCalculationConfig deviceCalculationConfig = new DeviceCalculationConfig() {
                DeviceQuantity = deviceInputConfig.DeviceQuantity,
                DeviceDescription = deviceInputConfig.Description,
                DeviceName = deviceInputConfig.DeviceName,
                DeviceId = deviceInputConfig.DeviceId,
                FirstDeviceCapacity = deviceDetails.FirstDeviceCapacity / 100,
                SecondDeviceCapacity = deviceDetails.SecondDeviceCapacity / 100,
                ThirdDeviceCapacity = deviceDetails.ThirdDeviceCapacity / 100,
                MaxValue = deviceDetails.MaxQuantity,
                IsDeviceModule = deviceDetails.IsDeviceModule,
            };
            // The panel's buffer percentage is passed separately to the single-device calculation,
            // divided by 100 like the capacities.
            double bufferPercentage = panelDeviceIDetails.BufferPercentage / 100;

            return JsonConvert.SerializeObject(this.calculationStrategy.CalculateBandwidthPercentage(deviceCalculationConfig, bufferPercentage));
        }

        /// <summary>
        /// Execute calculaion of Sbus and returns results along with bandwidth consumed
        /// </summary>
        /// <param name="inputconfig">input configuration</param>
        /// <returns>Sbus Result View Model</returns>
        public List<SbusResultViewModel> ExecuteCalculations(SbusCalculatorInputConfig inputconfig) {
            // One config object is reused for every SBUS entry. The buffer is set once, and the
            // device list is replaced on each pass.
            var calculationConfig = new SbusCalculationConfig();
            PanelDeviceIDetails panelDeviceIDetails = this._sbusCrudOperations.GetPanelDeviceDetails(
                inputconfig.BrandId, inputconfig.PanelVariantId);
            calculationConfig.BufferPercentage = panelDeviceIDetails.BufferPercentage / 100;

            List<SbusResultViewModel> sbusResult = new List<SbusResultViewModel>();
            foreach (SbusDeviceConfig config in inputconfig.DeviceCalculationConfigs) {
                // A new list is created on each pass so that devices from the previous SBUS are
                // not counted again.
                calculationConfig.DeviceConfig = new List<DeviceCalculationConfig>();
                foreach (DeviceInputConfig device in config.Devices) {
                    DeviceCalculationConfig deviceCalculationConfig = new DeviceCalculationConfig();
                    // First throws InvalidOperationException when a device id is missing from the
                    // panel details. The single-device method returns an empty string in the same
                    // case.
                    DeviceDetail Devices = panelDeviceIDetails.DeviceDetails.First(a => a.DeviceId == device.DeviceId);
                    deviceCalculationConfig.DeviceQuantity = device.DeviceQuantity;
                    deviceCalculationConfig.FirstDeviceCapacity = Devices.FirstDeviceCapacity / 100;
                    deviceCalculationConfig.SecondDeviceCapacity = Devices.SecondDeviceCapacity / 100;
                    deviceCalculationConfig.ThirdDeviceCapacity = Devices.ThirdDeviceCapacity / 100;
                    deviceCalculationConfig.MaxValue = Devices.MaxQuantity;
                    deviceCalculationConfig.DeviceId = Devices.DeviceId;
                    // Here the name and description come from the panel data, not from the input
                    // as in CalculateBandwidthPercentage.
                    deviceCalculationConfig.DeviceName = Devices.DeviceName;
                    deviceCalculationConfig.DeviceDescription = Devices.Description;
                    deviceCalculationConfig.IsDeviceModule = Devices.IsDeviceModule;
                    calculationConfig.DeviceConfig.Add(deviceCalculationConfig);
                }
                // The strategy gets the whole device list for one SBUS, and its result is cast to
                // the SBUS result type.
                SBUSCalculationResult calculationResult = this.calculationStrategy.ExecuteCalculation(calculationConfig) as SBUSCalculationResult;
                SbusResultViewModel resultSbus = new SbusResultViewModel();
                resultSbus.BandWidthUsed = calculationResult.TotalBandwidth;
                resultSbus.NoOfModules = calculationResult.TotalModules;
                resultSbus.SbusId = config.SbusId;
                resultSbus.SbusName = config.SbusName;
                // The validity flag becomes the text of the Pass or Fail enum member.
                resultSbus.Status = calculationResult.IsValid ? CalculatorValidationStatus.Pass.ToString() : CalculatorValidationStatus.Fail.ToString();
                resultSbus.DeviceResults = calculationResult.deviceResults;
                // The output holds one entry per SBUS, in input order, with the SBUS id and name
                // from the input.
                sbusResult.Add(resultSbus);
            }
            return sbusResult;
        }

        /// <summary>
        /// To Get Panel Device Details
        /// </summary>
        /// <param name="brandId">brand Id</param>
        /// <param name="panelVariantId">panel varient ID</param>
        /// <returns>PANEL DEVICE ID DETAILS</returns>
        public string GetPanelDeviceDetails(int brandId, int panelVariantId) {
            return JsonConvert.SerializeObject(this._sbusCrudOperations.GetPanelDeviceDetails(brandId, panelVariantId));
        }

        /// <summary>
        /// To get Panel Option List
        /// </summary>
        /// <returns>Panel options in json</returns>
        public string GetPanelOptions(int brandId) {
            return JsonConvert.SerializeObject(this._sbusCrudOperations.GetPanels(brandId));
        }

        /// <summary>
        /// Runs the full calculation and then matches the results back to the input SBUS entries by
        /// SbusId. Each report row carries the brand, panel and variant names from the input.
        /// </summary>
        public List<SbusReportViewModel> GetReportResponse(SbusCalculatorInputConfig inputconfig) {
            List<SbusResultViewModel> results = this.ExecuteCalculations(inputconfig);
            List<SbusReportViewModel> reportResult = new List<SbusReportViewModel>();
            foreach (var config in inputconfig.DeviceCalculationConfigs) {
                // The results are built from the same list, so each entry finds a match. If
                // SbusIds repeat, every repeat takes the first matching result's figures.
                SbusResultViewModel resultModel = results.FirstOrDefault(a => a.SbusId == config.SbusId);
                SbusReportViewModel reportResultModel = new SbusReportViewModel();
                reportResultModel.brand = inputconfig.BrandName;
                reportResultModel.panelName = inputconfig.PanelName;
                reportResultModel.panelVariant = inputconfig.PanelVariantName;
                // Without a match, the row keeps only the brand, panel and variant names.
                if (resultModel != null) {
                    reportResultModel.Status = resultModel?.Status;
                    reportResultModel.TotalBandwidth = resultModel.BandWidthUsed;
                    reportResultModel.TotalModules = resultModel.NoOfModules;
                    reportResultModel.DeviceDetails = resultModel.DeviceResults;
                }

                reportResult.Add(reportResultModel);
            }
            return reportResult;
        }

        /// <summary>
        /// To get Sbus Calculation List
        /// </summary>
        /// <returns>Sbus Calculation List</returns>
        public string GetSbusCalculationList(string projectId) {
            return JsonConvert.SerializeObject(this._sbusCrudOperations.GetSbusCalculationList(projectId));
        }

        /// <summary>
        /// TO save calculation to DB
        /// </summary>
        /// <param name="inputConfig">input config</param>
        /// <returns>calculation id</returns>
        public string SaveSbusCalculationConfig(ExportImportProjectInfo<SbusCalculatorInputConfig> inputConfig) {
            // The id is keyed by project, brand and the SBUS type, and it overwrites any
            // CalculationId already on the input.
            string id = this._commonCrudOperations.GetCalculationId(
                inputConfig.ProjectId, inputConfig.ExportInputConfig.BrandId, CalculatorType.SBUS);
            inputConfig.CalculationId = id;
            // The caller receives whatever the crud save returns, serialized to JSON.
            return JsonConvert.SerializeObject(this._sbusCrudOperations.SaveSbusCalculationConfig(inputConfig));
        }

        /// <summary>
        /// The import config is passed through unchanged; unlike the estimation import, no ids or
        /// serials are assigned here.
        /// </summary>
        public string ImportCalculationConfig(SbusCalculatorDbConfig config) {
            return JsonConvert.SerializeObject(this._sbusCrudOperations.ImportCalculationConfig(config));
        }

        /// <summary>
        /// Loads one saved SBUS calculation by calculation id and serial number and returns it as
        /// JSON.
        /// </summary>
        public string ExtractSbusCalculationConfig(string calculationId, string serialNo) {
            return JsonConvert.SerializeObject(this._sbusCrudOperations.ExtractSbusCalculationConfig(calculationId, serialNo));
        }

        /// <summary>
        /// Removes one saved SBUS calculation, identified by its calculation id and serial number.
        /// </summary>
        public void DeleteSbusCalculationConfig(string calculationId, string serialNo) {
            this._sbusCrudOperations.DeleteSbusCalculationConfig(calculationId, serialNo);
        }
    }
}
