/*
 * Runs a battery calculator for a fire panel configuration. User input covering panel modules,
 * loops, NAC circuits, battery sharing and custom devices is turned into a
 * BatteryCalculationConfig and passed to the BatteryCalcStrategy that the constructor builds. The
 * result is then mapped into view models, a report response, or a DevExpress PDF or XLSX file.
 * ExecuteCalculations and GetReportForConfiguration follow the same path:
 * GetBatteryCalculationConfig, then the strategy, then GetBatteryCalculationResultViewModel. The
 * file path adds GetReportResponseJson, DevExpressModelMapper and CreatePdfOrExcel. Panel limits,
 * device catalogues, cable types and validation settings are read through
 * batteryCalcCrudOperations on each call, and the save, import and load methods rewrite stored
 * configs before the repository sees them.
 */
using DevExpress.XtraReports.UI;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CrudOperation;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.CalculationEngine.Interfaces;
using System.IO;
using ConfigDetail = Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator.LdmConfigDetail;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DevExpressReport.DataSource;
using DevexpressReportDataSource = Honeywell.DRABEBEX.SystemBuilder.DesignTools.DevExpressReport.DataSource;
using Constants = Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility.Constants;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using CommonHelper = Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility.CommonHelper;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Localization;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.DAL.Repositories;
using System.Net.Http.Json;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services
{
    /// <summary>
    /// Holds no mutable state of its own; every field is readonly and set once in the constructor,
    /// and each public method reads what it needs through the injected CRUD operations on every
    /// call.
    /// </summary>
    public class BatteryCalculatorService : IBatteryCalculatorService
    {
        /// <summary>
        /// Built inside the constructor, not injected, so each service instance gets its own
        /// strategy bound to the same CRUD operations and localizer this service uses.
        /// </summary>
        private readonly IBatteryCalculationStrategy calculationStrategy;
        private readonly IBatteryCalcCrudOperations batteryCalcCrudOperations;
        private readonly ICommonCrudOperations _commonCrudOperations;
        /// <summary>
        /// Source of every user-facing string the service produces: validation components and
        /// messages, report labels, status text and the localized replacements for the words
        /// Consumed and Loop.
        /// </summary>
        private readonly IStringLocalizer<ProjectResource> Localizer;

        public BatteryCalculatorService(IBatteryCalcCrudOperations batteryCalcCrudOperations, ICommonCrudOperations commonCrudOperations, IConfiguration configuration, 
            IPanelAndDeviceRepository panelAndDeviceRepository, IStringLocalizer<ProjectResource> localizer)
        {
            Localizer = localizer;
            this.batteryCalcCrudOperations = batteryCalcCrudOperations;
            // Must come after Localizer and batteryCalcCrudOperations are assigned, because the
            // strategy receives both at construction; moving this line above them would pass it
            // null references.
            this.calculationStrategy = new BatteryCalcStrategy(this.batteryCalcCrudOperations, Localizer);
            _commonCrudOperations = commonCrudOperations;

        }
        /// <summary>
        /// Serializes the repository's panel options for a brand with Json.NET;
        /// GetPanelSpecificDetails uses the same repository call without serializing, to pick one
        /// variant.
        /// </summary>
        public string GetPanelOptions(int brandId)
        {
            return JsonConvert.SerializeObject(this.batteryCalcCrudOperations.GetPanelOptions(brandId));
        }
        /// <summary>
        /// Passes the repository's string through unchanged, unlike the sibling getters that
        /// serialize objects to JSON here.
        /// </summary>
        public string GetBatteryRequirements()
        {
            return this.batteryCalcCrudOperations.GetBatteryRequirements();
        }
        public List<CalculationViewModel> GetBatteryCalculationList(string projectId)
        {
            return batteryCalcCrudOperations.GetBatteryCalculationList(projectId);
        }
        /// <summary>
        /// Serializes the modules and devices that match all four filters; GetPdfOrExcel calls the
        /// same repository method with null protocol and null family to get the full catalogue for
        /// a panel.
        /// </summary>
        public string GetModulesAndDevices(int brandId, int panelVariantId, string protocol, string deviceFamily)
        {
            return JsonConvert.SerializeObject(batteryCalcCrudOperations.GetModulesAndDevices(brandId, panelVariantId, protocol, deviceFamily));
        }

        /// <summary>
        /// Runs one full calculation for the UI. BrandId and PanelVariantID are copied onto the
        /// result before mapping because GetBatteryCalculationResultViewModel uses BrandId to pick
        /// the battery catalogue slice and copies both ids onto every loop view model.
        /// </summary>
        public BatteryCalculationResultViewModel ExecuteCalculations(BatteryCalculatorInputConfig config)
        {
            CalculationConfig batteryCalcConfig = GetBatteryCalculationConfig(config);
            var result = this.calculationStrategy.ExecuteCalculation(batteryCalcConfig);
            // The strategy's return type is general, so the result is cast to the battery-specific
            // type whose panel, loop and aux fields the mapping reads.
            var batteryCalculationResult = result as BatteryCalculationResult;
            batteryCalculationResult.BrandId = config.BrandId;
            batteryCalculationResult.PanelVariantID = config.PanelVarID;
            return GetBatteryCalculationResultViewModel(batteryCalculationResult);
        }

        /// <summary>
        /// Loads a stored config by calculation id and serial number and upgrades it for the UI.
        /// For matching panels, NAC values are moved into auxiliary circuit boards, and each loop
        /// carrying CalculationParamters has its stored cable name replaced by the current display
        /// name.
        /// </summary>
        public ExportImportProjectInfo<BatteryCalculatorInputConfig> GetCalculatonConfig(string calculationId, string serialNo)
        {
            var calculationResult = batteryCalcCrudOperations.ExtractBatteryCalculationConfig(calculationId, serialNo);
            if (calculationResult.ExportInputConfig?.LoopsAttached != null)
            {
                // Runs only when LoopsAttached exists; the method itself narrows the conversion
                // further to two brand and variant combinations and to configs whose aux totals
                // are both zero.
                backWardCompabilityNACToAux(calculationResult.ExportInputConfig);

                foreach (var item in calculationResult.ExportInputConfig.LoopsAttached)
                {
                    if (item.CalculationParamters != null)
                    {
                        // GetCableType maps legacy cable names to current ones and falls back to
                        // the default type, so a saved name that no longer exists is shown to the
                        // user as the default cable.
                        var cable = GetCableType(item.CableType);
                        item.CableType = cable.DisplayName;
                    }
                }
            }

            return calculationResult;
        }

        /// <summary>
        /// Serializes the panel modules for one brand and variant id with Json.NET.
        /// </summary>
        public string GetPanelModules(int brandId, int panelVariantId)
        {
            return JsonConvert.SerializeObject(this.batteryCalcCrudOperations.GetPanelModules(brandId, panelVariantId));
        }

        /// <summary>
        /// Serializes the loop card data for a brand, variant id and loop count.
        /// </summary>
        public string GetLoopCard(int brandId, int panelVariantId, int NoOfLoops)
        {
            return JsonConvert.SerializeObject(this.batteryCalcCrudOperations.GetLoopCard(brandId, panelVariantId, NoOfLoops));
        }

        /// <summary>
        /// Computes the result the same way as ExecuteCalculations, then reshapes it into the
        /// report response that GetPdfOrExcel and the report mapper read.
        /// </summary>
        public BatteryCalculatorReportResponse GetReportForConfiguration(BatteryCalculatorInputConfig configuration)
        {
            CalculationConfig calcConfig = GetBatteryCalculationConfig(configuration);
            var result = this.calculationStrategy.ExecuteCalculation(calcConfig);
            var batteryCalculationResult = result as BatteryCalculationResult;

            BatteryCalculatorReportResponse reportResponse = this.GetReportResponseJson(GetBatteryCalculationResultViewModel(batteryCalculationResult), configuration);
            return reportResponse;

        }

        /// <summary>
        /// Produces the downloadable file in four steps: report response, the full device catalogue
        /// for the panel, the DevExpress data model, and the rendered bytes wrapped with a MIME
        /// type. ReportHelper.IsPdf chooses PDF or XLSX both when rendering and when setting the
        /// content type, so the two always agree.
        /// </summary>
        public FileContentResult GetPdfOrExcel(BatteryCalculatorInputConfig configuration)
        {
            var data = GetReportForConfiguration(configuration);

            // We don't need to filter the device modules anymore as they are already free of invalid devices
            var deviceModules = this.batteryCalcCrudOperations.GetModulesAndDevices(data.panelInformation.PanelBrand, data.panelInformation.PanelVariant, null, null);
            // Only the first module and device group is passed on; SetUpLoopDevices later resolves
            // each loop's device ids against this list.
            var batteryModel = this.DevExpressModelMapper(configuration, data, deviceModules[0].DevicesModules);
            var resultBytes = this.CreatePdfOrExcel(batteryModel, configuration.ReportHelper.IsPdf);

            return this.ReturnPdfOrExcel(configuration.ReportHelper.IsPdf, resultBytes);
        }

        /// <summary>
        /// Builds the single-row model that the DevExpress BatteryReport binds to.
        /// BatteryReportHelper shapes each section and this method localizes what it returns:
        /// status text, the word Consumed in usage strings, loop headings and the LoopLabels block
        /// given to every row type. Which loop section is filled depends on batteryModel.IsInspire,
        /// and whether PMB rows are added depends on isInspirePmb; both are read after GetPanelInfo
        /// has been handed the model.
        /// </summary>
        public DevexpressReportDataSource.BatteryDataSourceModel DevExpressModelMapper(BatteryCalculatorInputConfig configurationInput,
            BatteryCalculatorReportResponse data, List<PanelDetails> deviceModules)
        {
            DevexpressReportDataSource.BatteryDataSourceModel batteryModel = new DevexpressReportDataSource.BatteryDataSourceModel();
            DevexpressReportDataSource.PanelProps dalPaneloutPut = BatteryReportHelper.GetPanelInfo(data, batteryModel, configurationInput);
            // Status strings are matched exactly and case-sensitively; any other value, including
            // null, falls through to the no-status label.
            if (dalPaneloutPut.Status == "PASS")
            {
                dalPaneloutPut.DisplayStatus = Localizer["status.pass"].Value ?? "";
            }
            else if (dalPaneloutPut.Status == "FAIL")
            {
                dalPaneloutPut.DisplayStatus = Localizer["status.fail"].Value ?? "";
            }
            else if (dalPaneloutPut.Status == "WARNING")
            {
                dalPaneloutPut.DisplayStatus = Localizer["status.warn"].Value ?? "";
            }
            else
            {
                dalPaneloutPut.DisplayStatus = Localizer["status.no-status"].Value ?? "";
            }
            batteryModel.PanelInfo = dalPaneloutPut;
            batteryModel.BatteryRequirement = BatteryReportHelper.GetBatteryRequirement(data.batteryRequirement);
            batteryModel.BatteryCalculation = BatteryReportHelper.GetBatteryCalculation(data.batteryRequirement);
            DevexpressReportDataSource.OverallBatteryUsageProps obj = BatteryReportHelper.GetOverallBatteryUsage(data.batteryRequirement);
            // Swaps the English word Consumed produced by the helper for its localized form and
            // keeps strings without it as they are; for example, if the helper returned 12 mA
            // Consumed, the word after 12 mA becomes the report-consumed resource text.
            obj.MAConsumed = obj.MAConsumed.Contains("Consumed") ? obj.MAConsumed.Replace("Consumed", Localizer["report-consumed"].Value ?? "") : obj.MAConsumed;
            batteryModel.OverallBatteryUsage = obj;
            DevexpressReportDataSource.Labels AllLabel = BatteryReportHelper.GetLabels();
            // Fills the label object and returns it; the LoopLabels value it carries is then
            // assigned to every loop, module, NAC, battery-sharing and device row below, so all
            // tables share one set of column captions.
            DevexpressReportDataSource.Labels labelsLocalization = GetLabelsLocalization(AllLabel, configurationInput);
            batteryModel.Labels = labelsLocalization;
            if (batteryModel.IsInspire == true)
            {
                List<DevexpressReportDataSource.LoopDetailsInspireProps> loopDetail = BatteryReportHelper.GetLoopDetailsInspire(data.loopDetails);
                loopDetail.ForEach(x =>
                {
                    // The heading joins the localized loop word, the loop number, a space and the
                    // localized details word. For loop 3 this gives the report-loop text, then 3,
                    // then the report-details text. No space is added before the number, so any
                    // spacing there must come from the resource.
                    x.LoopHeading = Localizer["report-loop"].Value + x.LoopNumber.ToString() + " " + Localizer["report-details"].Value;
                    x.LoopLabels = labelsLocalization.LoopLabels;
                    x.MAConsumedStr = x.MAConsumedStr.Contains("Consumed") ? x.MAConsumedStr.Replace("Consumed", Localizer["report-consumed"].Value ?? "") : x.MAConsumedStr;
                });
                batteryModel.LoopDetailsInspire = loopDetail;
            }
            else
            {
                // Panels for which IsInspire is false use LoopDetailsProps; the per-row
                // localization matches the other branch.
                List<DevexpressReportDataSource.LoopDetailsProps> loopDetail = BatteryReportHelper.GetLoopDetails(data.loopDetails);
                loopDetail.ForEach(x =>
                {
                    x.LoopHeading = Localizer["report-loop"].Value + x.LoopNumber.ToString() + " " + Localizer["report-details"].Value;
                    x.LoopLabels = labelsLocalization.LoopLabels;
                    x.MAConsumedStr = x.MAConsumedStr.Contains("Consumed") ? x.MAConsumedStr.Replace("Consumed", Localizer["report-consumed"].Value ?? "") : x.MAConsumedStr;
                });
                batteryModel.LoopDetails = loopDetail;
            }

            // Panel components combine the module data with the NAC list from the user's input and
            // the aux circuits from the result; isInspirePmb tells the helper whether PMB circuits
            // belong to the panel.
            DevexpressReportDataSource.PanelComponentProps panelComponent = BatteryReportHelper.GetPanelComponents(data.panelData, configurationInput.NACCircuitAttached, batteryModel.isInspirePmb, data.auxCircuitsAttached);
            panelComponent.MAConsumed = panelComponent.MAConsumed.Contains("Consumed") ? panelComponent.MAConsumed.Replace("Consumed", Localizer["report-consumed"].Value ?? "") : panelComponent.MAConsumed;
            batteryModel.PanelComponents = panelComponent;

            List<DevexpressReportDataSource.PanelModuleProps> panelModules = BatteryReportHelper.GetPanelModule(data.panelData);
            batteryModel.PanelModule = panelModules;

            panelModules.ForEach(x =>
            {
                x.LoopLabels = labelsLocalization.LoopLabels;
            });

            // Aux circuit boards are read by index: 0 is the main board, and 1 and 2 are the first
            // and second auxiliary boards. With pmbCount 0 only PMBMain is set, with 1 PMBMain and
            // PMBAux1, and with 2 all three, so auxCircuitsAttached must hold at least pmbCount +
            // 1 boards.
            if (batteryModel.isInspirePmb)
            {
                batteryModel.PMBMain = BatteryReportHelper.GetAuxCircuits(data.auxCircuitsAttached[0]);

                if (configurationInput.AuxCircuitDetails.pmbCount > 0 && configurationInput.AuxCircuitDetails.pmbCount <= 2)
                    batteryModel.PMBAux1 = BatteryReportHelper.GetAuxCircuits(data.auxCircuitsAttached[1]);

                if (configurationInput.AuxCircuitDetails.pmbCount == 2)
                    batteryModel.PMBAux2 = BatteryReportHelper.GetAuxCircuits(data.auxCircuitsAttached[2]);
            }

            // NAC and battery-sharing rows come straight from the user's input config, not from
            // the calculation result, so they show entered values and not computed ones.
            List<DevexpressReportDataSource.NacDataProps> nacData = BatteryReportHelper.GetNacData(configurationInput.NACCircuitAttached);
            nacData.ForEach(x =>
            {
                x.LoopLabels = labelsLocalization.LoopLabels;
            });
            batteryModel.NacData = nacData;

            List<DevexpressReportDataSource.BatterySharingProps> batteryShairingData = BatteryReportHelper.BatterySharingDataData(configurationInput.BatterySharingAttached);
            batteryShairingData.ForEach(x =>
            {
                x.LoopLabels = labelsLocalization.LoopLabels;
            });
            batteryModel.BatterySharingData = batteryShairingData;

            // Joins the panel's device catalogue, the loops from the input and the computed loop
            // details into one device list per loop for the device selection table.
            List<DevexpressReportDataSource.LoopSelectionTemp> simpleCalc = BatteryReportHelper.SetUpLoopDevices(deviceModules, configurationInput.LoopsAttached, data.loopDetails);
            simpleCalc.ForEach(x =>
            {
                // Localizes the word Loop inside loop ids such as Loop 1 and leaves ids without
                // that word unchanged.
                x.LoopId = x.LoopId.Contains("Loop") ? x.LoopId.Replace("Loop", Localizer["report-loop"].Value ?? "") : x.LoopId;
                x.LoopDevices.ForEach(y =>
                {
                    y.LoopLabels = labelsLocalization.LoopLabels;
                });

            });
            batteryModel.LoopDevicesSelection = simpleCalc;
            batteryModel.IsSounderCircuit = configurationInput.IsSounderCircuit;
            // Uses the server's local time when the report is built, formatted as day, abbreviated
            // month and four-digit year, then a 12-hour time with an AM/PM designator; the month
            // name and designator follow the current thread culture.
            DateTime dateTime = DateTime.Now;
            string formateDateTime = dateTime.ToString("dd MMM yyyy, hh:mm tt");
            batteryModel.DateTime = formateDateTime;
            batteryModel.ReportBy = configurationInput.ReportHelper?.ReportBy;
            batteryModel.ProjectName = configurationInput.ReportHelper?.ProjectName;
            return batteryModel;
        }
        /// <summary>
        /// Wraps the bytes with either the PDF MIME type or the Office Open XML spreadsheet type;
        /// no download file name is set on the result here.
        /// </summary>
        private FileContentResult ReturnPdfOrExcel(bool isPdf, byte[] resBytes)
        {
            if (isPdf)
            {
                return new FileContentResult(resBytes, "application/pdf");
            }
            else
            {
                return new FileContentResult(resBytes, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
            }
        }

        /// <summary>
        /// Renders the BatteryReport designer class against a one-element list holding the model,
        /// because the report's DataSource is given a list. ToArray copies the stream contents
        /// before the using block disposes the stream.
        /// </summary>
        private byte[] CreatePdfOrExcel(DevexpressReportDataSource.BatteryDataSourceModel batteryModel, bool isPdf)
        {
            DevexpressReport.ReportsDesigners.BatteryReport report = new DevexpressReport.ReportsDesigners.BatteryReport();
            List<DevexpressReportDataSource.BatteryDataSourceModel> dataSource = new List<DevexpressReportDataSource.BatteryDataSourceModel>();
            dataSource.Add(batteryModel);
            report.DataSource = dataSource;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                if (isPdf)
                {
                    report.ExportToPdf(memoryStream);
                    return memoryStream.ToArray();
                }
                else
                {
                    report.ExportToXlsx(memoryStream);
                    return memoryStream.ToArray();
                }
            }
        }

        /// <summary>
        /// Turns UI input into the strategy's BatteryCalculationConfig. Panel limits come from the
        /// panel option row for the brand and variant id. Each loop gets panel-level values and is
        /// converted by GetLoopCalculationConfig, while NAC, battery-sharing and custom devices are
        /// copied into new objects. Defaults and warnings are then applied, and loops flagged as
        /// worst case get a synthetic device count. NumberOfLoops and several loop fields are
        /// written back into the caller's input objects.
        /// </summary>
        private CalculationConfig GetBatteryCalculationConfig(BatteryCalculatorInputConfig config)
        {
            // NumberOfLoops is overwritten from the actual array length, so any count sent by the
            // client is ignored; LoopsAttached must be non-null because its Length is read
            // directly.
            config.NumberOfLoops = config.LoopsAttached.Length;
            List<LoopCalculationConfig> loops = new List<LoopCalculationConfig>(config.NumberOfLoops);
            // Returns null when no option has this variant id; the initializer below reads its
            // fields directly, so the brand and variant id must match a stored panel option.
            PanelOptionsViewModel panelSepcificDetails = GetPanelSpecificDetails(config.BrandId, config.PanelVarID);

            // DefaultBatterySize scales BatteryLoadlimit by 1000, so a load limit of 7 gives 7000.
            // MaxCurrentLoadCapacity uses CurrentLoadLimit when it is non-zero and otherwise the
            // same scaled value, so a limit of 0 with BatteryLoadlimit 7 also gives 7000.
            // DeratingFactor and SpareCapacity become float by formatting to text and parsing
            // back, both under the current culture.
            var calcConfig = new BatteryCalculationConfig
            {
                BackupTimeAlarmOperation = config.BackupTimeAlarmOperation,
                BackupTimeNormalOperation = config.BackupTimeNormalOperation,
                PanelModulesAndCounts = config.PanelModules,
                PanelVariantId = config.PanelVarID,
                BrandId = config.BrandId,
                PanelVariant = config.PanelVariant,
                DefaultBatterySize = panelSepcificDetails.BatteryLoadlimit * 1000f,
                DeratingFactor = float.Parse(config.DeratingFactor.ToString()),
                SpareCapacity = float.Parse(config.SpareCapacity.ToString()),
                MaxSlcAlarmCapacity = (float)panelSepcificDetails.MaxSlcAlarmCapacity,
                MaxSlcStandByCapacity = (float)panelSepcificDetails.MaxSlcStandByCapacity,
                ModuleParameters = config.ModuleParameters,
                MaxCurrentLoadCapacity = panelSepcificDetails.CurrentLoadLimit != 0 ? panelSepcificDetails.CurrentLoadLimit : panelSepcificDetails.BatteryLoadlimit * 1000,
                AuxCircuitsAttached = config.AuxCircuitsAttached,
                AuxCircuitDetails = config.AuxCircuitDetails,
                LimitToVDS2540 = config.LimitToVDS2540
            };

            // Each input loop is given the brand, variant name, variant id and panel current limit
            // before conversion, so every loop config sees the same panel context as the overall
            // config.
            foreach (LoopCalculatorViewModel loop in config.LoopsAttached)
            {
                loop.BrandId = config.BrandId;
                loop.PanelVariant = config.PanelVariant;
                loop.PanelVariantId = config.PanelVarID;
                loop.DefaultBatterySize = (float)config.DefaultBatterySize;
                // Same fallback as MaxCurrentLoadCapacity: CurrentLoadLimit when non-zero,
                // otherwise BatteryLoadlimit times 1000.
                loop.MaxCurrentLimit = (float)(panelSepcificDetails.CurrentLoadLimit != 0 ? panelSepcificDetails.CurrentLoadLimit : panelSepcificDetails.BatteryLoadlimit * 1000);
                loop.LimitToVDS2540 = config.LimitToVDS2540;
                LoopCalculationConfig loopConfig = GetLoopCalculationConfig(loop);
                loops.Add(loopConfig);
            }


            // New NAC objects carry only name, alarm and quiescent values into the strategy; other
            // fields on the input items are not taken over.
            List<NACCalculationConfig> priorGorundNAC = new List<NACCalculationConfig>();
            foreach (NACCalculationConfig nac in config.NACCircuitAttached)
            {
                NACCalculationConfig nacTemp = new NACCalculationConfig()
                {
                    NACName = nac.NACName,
                    NACAlaram = nac.NACAlaram,
                    NACQuiscent = nac.NACQuiscent
                };
                priorGorundNAC.Add(nacTemp);
            }

            // Battery-sharing entries are copied the same way, keeping only name, alarm and
            // quiescent current.
            List<BatterySharingCalculationConfig> priorbatterSharing = new List<BatterySharingCalculationConfig>();
            foreach (BatterySharingCalculationConfig battery in config.BatterySharingAttached)
            {
                BatterySharingCalculationConfig batteryShariTemp = new BatterySharingCalculationConfig()
                {
                    BatterySharingName = battery.BatterySharingName,
                    BatterySharingAlaram = battery.BatterySharingAlaram,
                    BatterySharingQuiscent = battery.BatterySharingQuiscent
                };
                priorbatterSharing.Add(batteryShariTemp);
            }

            List<CustomDeviceCalculationConfig> customeDevice = new List<CustomDeviceCalculationConfig>();
            foreach (CustomDeviceCalculationConfig device in config.CustomDeviceAttached)
            {
                // Custom device currents are multiplied by quantity here, so the strategy receives
                // totals: 3 devices at 2.5 alarm and 0.4 quiescent become 7.5 and 1.2.
                // GetReportResponseJson repeats this multiplication from the raw input for the
                // report rows.
                var customDevice = new CustomDeviceCalculationConfig()
                {
                    CustomDeviceName = device.CustomDeviceName,
                    CustomDeviceQuantity = device.CustomDeviceQuantity,
                    CustomDeviceAlaram = device.CustomDeviceAlaram * device.CustomDeviceQuantity,
                    CustomDeviceQuiscent = device.CustomDeviceQuiscent * device.CustomDeviceQuantity,
                    CustomDeviceDescription = device.CustomDeviceDescription
                };

                customeDevice.Add(customDevice);
            }

            calcConfig.NACCircuitAttached = priorGorundNAC.ToArray();
            calcConfig.IsSounderCircuit = config.IsSounderCircuit;
            calcConfig.BatterySharingAttached = priorbatterSharing.ToArray();
            calcConfig.CustomDeviceAttached = customeDevice.ToArray();


            // The loop array has to be set before ApplyDefaultsWhereRequired and the worst-case
            // pass below, since both iterate ConfigOfLoopsAttached.
            calcConfig.ConfigOfLoopsAttached = loops.ToArray();

            // Also replaces each loop's ListOfValidationDetails with a new list, so any earlier
            // validation entries on the loop configs are dropped at this point.
            ApplyDefaultsWhereRequired(calcConfig);

            /* Backward compatibilty, if "Modules and Interface" is missing from the configuration 
             * use the worst case scenario and proceed with default 1 Interface module for the protocol and configuration given*/
            foreach (LoopCalculationConfig config1 in calcConfig.ConfigOfLoopsAttached)
            {
                // A worst-case loop gets a single count entry under key 1, holding the panel's
                // MaxDetectorCount plus MaxModuleCount; for example, 159 + 40 gives 199. The count
                // is 0 when no module data is found. Any counts the loop carried before are
                // replaced.
                if (config1.IsWorstCaseScenario)
                {
                    var panelSpecificModuleAndDeviceDetails = batteryCalcCrudOperations.GetModulesAndDevices(calcConfig.BrandId, calcConfig.PanelVariant, config1.IsWorstCaseScenario).FirstOrDefault();
                    int maxDetecorCount = 0;
                    if (panelSpecificModuleAndDeviceDetails != null)
                    {
                        maxDetecorCount = panelSpecificModuleAndDeviceDetails.MaxDetectorCount + panelSpecificModuleAndDeviceDetails.MaxModuleCount;
                    }
                    config1.DeviceTypesAndCounts = new Dictionary<int, int>();
                    config1.DeviceTypesAndCounts.Add(1, maxDetecorCount);

                }
            }

            return calcConfig;
        }

        /// <summary>
        /// Fills missing cable values and records why. A Warn entry is added when specific cable
        /// resistance is zero or negative, with Constants.SpecificCableResistance used in its
        /// place. Another is added when configured loop length is zero or negative, with
        /// DefaultConfigSettings.CableLength used in its place. A loop missing both gets two
        /// warnings, each stamped with the current local time.
        /// </summary>
        private void ApplyDefaultsWhereRequired(BatteryCalculationConfig batteryCalcConfig)
        {
            // Created only to read its CableLength default for loops that have no configured
            // length.
            BusinessEntities.Entities.DefaultConfigSettings defaultSettings = new BusinessEntities.Entities.DefaultConfigSettings();
            foreach (LoopCalculationConfig loopConfig in batteryCalcConfig.ConfigOfLoopsAttached)
            {
                loopConfig.ListOfValidationDetails = new List<ValidationDetails>();
                if (loopConfig.SpecificCableResistance <= 0)
                {
                    loopConfig.SpecificCableResistance = Constants.SpecificCableResistance;
                    var validateDetails = new ValidationDetails
                    {
                        Component = Localizer["battery-calculator-service.loop-calculation-result.loop"].Value + " \"" + loopConfig.LoopLabel + "\"",
                        Message = Localizer["battery-calculator-service.cable", loopConfig.LoopLabel].Value,
                        Status = CalculatorValidationStatus.Warn,
                        TimeOfValidation = DateTime.Now
                    };
                    loopConfig.ListOfValidationDetails.Add(validateDetails);
                }
                if (loopConfig.ConfiguredLoopLength <= 0)
                {
                    loopConfig.ConfiguredLoopLength = defaultSettings.CableLength;
                    var validateDetails = new ValidationDetails
                    {
                        Component = Localizer["battery-calculator-service.loop-calculation-result.loop"].Value+" " + loopConfig.LoopLabel,
                        Message = Localizer["battery-calculator-service.cable-length", loopConfig.LoopLabel].Value,
                        Status = CalculatorValidationStatus.Warn,
                        TimeOfValidation = DateTime.Now
                    };
                    loopConfig.ListOfValidationDetails.Add(validateDetails);
                }
            }
        }

        /// <summary>
        /// Maps the strategy's result into the UI view model. It builds one LoopCalculatorViewModel
        /// per loop result, the overall status from Validate, the battery status from
        /// ValidateBattery, the smallest fitting battery and its box, and the module totals. Most
        /// figures are rounded to three decimals, loop currents to two, and resistance and cable
        /// length to whole numbers.
        /// </summary>
        private BatteryCalculationResultViewModel GetBatteryCalculationResultViewModel(BatteryCalculationResult overallResult)
        {
            // Denominator for the module usage ratio: CurrentLoadLimit when non-zero, otherwise
            // BatterySizeSelected; a limit of 0 with a selected size of 7000 gives 7000.
            float Current = overallResult.CurrentLoadLimit != 0 ? overallResult.CurrentLoadLimit : overallResult.BatterySizeSelected;

            List<LoopCalculatorViewModel> loopResults = new List<LoopCalculatorViewModel>();
            foreach (LoopCalculationResult result in overallResult.LoopResults)
            {
                // CableLength and MaxCableLengthForGivenLoopNoFaults come from the same result
                // value; the first is rounded to a whole number and the second to three decimals.
                LoopCalculatorViewModel loop = new LoopCalculatorViewModel
                {
                    ValidationStatus = result.ValidationStatus.Status,
                    LoopLabel = result.InputConfigurationUsed.LoopLabel,
                    ModuleId = result.InputConfigurationUsed.LoopModuleId,
                    Protocol = result.InputConfigurationUsed.LoopProtocol,
                    SpecificCableResistance = (float)Math.Round(result.InputConfigurationUsed.SpecificCableResistance),
                    CableLength = (float)Math.Round(result.MaxCableLengthForGivenLoopNoFaults),
                    LoopNumber = result.InputConfigurationUsed.LoopNumber,
                    DeviceTypesAndCounts = result.InputConfigurationUsed.DeviceTypesAndCounts,
                    TotalCurrentInNormalOperation = (float)Math.Round(result.DeviceQuiescentCurrent, 2),
                    TotalCurrentInAlarmMode = (float)Math.Round(result.LoopPeakAlarmCurrent, 2),
                    CurrentPowerUsagePercentage = (float)Math.Round(result.CurrentPowerUsagePercentage, 3),
                    AlarmCurrentUsagePercentage = (float)Math.Round(result.AlarmCurrentUsagePercentage, 3),
                    StandByCurrentUsagePercentage = (float)Math.Round(result.StandByCurrentUsagePercentage, 3),
                    DetectorCurrentPowerUsagePercentage = (float)Math.Round(result.DetectorCurrentPowerUsagePercentage, 3),
                    ModuleCurrentPowerUsagePercentage = (float)Math.Round(result.ModuleCurrentPowerUsagePercentage, 3),
                    LoopParameterUsagePercentage = (float)Math.Round(result.LoopParameterUsagePercentage, 3),
                    IntelligentBaseCurrentUsagePercentage = (float)Math.Round(result.IntelligentBasePowerUsagePercentage, 3),
                    LoopToSystemLoadPercentage = (float)Math.Round(result.LoopToSystemLoadPercentage, 3),
                    IsWorstCaseScenario = result.InputConfigurationUsed.IsWorstCaseScenario,
                    MaxAdditionalLoopResistance = (float)Math.Round(result.MaxAdditionalLoopResistance, 3),
                    MaxCableLengthForGivenLoopNoFaults = (float)Math.Round(result.MaxCableLengthForGivenLoopNoFaults, 3),
                    QuantityOfIsolators = result.QuantityOfIsolators,
                    QuantityOfRemoteLEDs = result.QuantityOfRemoteLEDs,
                    CableType = result.CableType,
                    BrandId = overallResult.BrandId,
                    PanelVariantId = overallResult.PanelVariantID,
                    MaxCommsDistanceToLoadForSpurWire = result.MaxCommsDistanceToLoadForSpurWire,
                    NoOfIsolators = result.NoOfIsolators
                };
                loopResults.Add(loop);
            }

            // Overall status also weighs loop and panel module statuses and total current, while
            // ValidateBattery below looks only at required capacity against the selected battery.
            ValidationDetails batteryValidationDetails = Validate(overallResult);

            // Required capacity is rounded to three decimals before the lookup, so the suggestion
            // is made against the same figure shown as RequiredCapacity.
            BatterySizes suggestedBattery = DeriveSuggestedBatteryDetails((float)Math.Round(overallResult.PanelResult.BatteryCapacityRequired, 3), overallResult.BrandId, overallResult.BatterySizeSelected);
            string suggestedBatteryBox = DeriveSuggestedBatteryBoxDetails(suggestedBattery, overallResult.BrandId);

            // Takes the larger of module alarm and normal currents; alarm 320 with normal 410
            // gives 410. Divided by Current it becomes the module CurrentPowerUsagePercentage, a
            // fraction such as 410 / 7000, about 0.059, not a value times 100.
            float massiveAlarmCurrent = overallResult.PanelResult.TotalModulesCurrentInAlarmMode > overallResult.PanelResult.TotalModulesCurrentInNormalOperation ?
                                        overallResult.PanelResult.TotalModulesCurrentInAlarmMode
                                        : overallResult.PanelResult.TotalModulesCurrentInNormalOperation;

            var batteryValidationDetails1 = ValidateBattery(overallResult);

            // For every aux configuration entry with a positive quantity, configData is replaced
            // by a new LdmConfigDetail holding only its six listed fields, so only those travel in
            // the response. The ToList calls copy the outer collections, but the entries are the
            // result's own objects and change in place. Null boards are skipped, and an entry with
            // positive quantity must already have a configData.
            overallResult.AuxCircuitsAttached?.ToList().AsEnumerable().ToList().ForEach(x =>
            {
                x?.ToList().ForEach(y =>
                {
                    y.auxConfiguration.ToList().ForEach(z =>
                    {
                        if (z.quantity > 0)
                        {
                            z.configData = new LdmConfigDetail()
                            {
                                methodType = z.configData.methodType,
                                ledVoltageType = z.configData.ledVoltageType,
                                currentPerLED = z.configData.currentPerLED,
                                noOfLedsInAlarm = z.configData.noOfLedsInAlarm,
                                noOfLedsInQuiescent = z.configData.noOfLedsInQuiescent,
                                ldmQty = z.configData.ldmQty
                            };
                        }
                    });
                });
            });

            // MaxCurrentLoadLimit truncates the same limit-or-battery value held in Current to an
            // int. BatteryPercentageForLoops and BatteryPercentageForModules divide the required
            // capacities by the selected size scaled down by 1000, so 3.6 against 12000 gives 3.6
            // / 12 = 0.3.
            return new BatteryCalculationResultViewModel
            {
                OverallResult = batteryValidationDetails.Status,
                ValidationMessage = batteryValidationDetails.Message,
                MaxCurrentLoadLimit = overallResult.CurrentLoadLimit != 0 ? (int)overallResult.CurrentLoadLimit : (int)overallResult.BatterySizeSelected,
                Battery = new BatteryValidationViewModel
                {
                    ValidationStatus = batteryValidationDetails1.Status,
                    ValidationMessage = batteryValidationDetails1.Message,
                    RequiredCapacity = (float)Math.Round(overallResult.PanelResult.BatteryCapacityRequired, 3),
                    RequiredNumberOfChargers = overallResult.PanelResult.NumberOfChargersRequired,
                    SuggestedBatteryName = suggestedBattery.BatteryName,
                    SuggestedBatteryCapacity = (float)Math.Round(suggestedBattery.BatteryCapacity, 3),
                    SelectedBatterySize = overallResult.BatterySizeSelected,
                    SuggestedBatteryBox = suggestedBatteryBox,
                    AlarmLoadCurrentInAh = (float)Math.Round(overallResult.PanelResult.InAlarmLoadCurrentInAh, 3),
                    StandByLoadCurrentInAh = (float)Math.Round(overallResult.PanelResult.StandByLoadCurrentInAh, 3),
                    BackupTimeAlarmOperationInHours = (float)Math.Round(overallResult.PanelResult.BackupTimeAlarmOperationInHours, 3),
                    BackupTimeAlarmOperationInMins = overallResult.PanelResult.BackupTimeAlarmOperationInMins,
                    BackupTimeNormalOperationInHours = overallResult.PanelResult.BackupTimeNormalOperationInHours,
                    BatteryCapacityRequiredInAlarm = (float)Math.Round(overallResult.PanelResult.BatteryCapacityRequiredInAlarm, 3),
                    BatteryCapacityRequiredInStandBy = (float)Math.Round(overallResult.PanelResult.BatteryCapacityRequiredInStandBy, 3),
                    BatteryCapacityRequiredForLoops = (float)Math.Round(overallResult.PanelResult.BatteryCapacityRequiredforLoops, 3),
                    BatteryCapacityRequiredForModules = (float)Math.Round(overallResult.PanelResult.BatteryCapacityRequiredforModules, 3),
                    BatteryPercentageForLoops = (float)Math.Round(overallResult.PanelResult.BatteryCapacityRequiredforLoops / (overallResult.BatterySizeSelected / 1000f), 3),
                    BatteryPercentageForModules = (float)Math.Round(overallResult.PanelResult.BatteryCapacityRequiredforModules / (overallResult.BatterySizeSelected / 1000f), 3),
                    DeratingFactor = overallResult.PanelResult.DeratingFactor,
                    SpareCapacity = overallResult.PanelResult.SpareCapacity,
                    TotalCurrentLoad = (float)Math.Round(overallResult.PanelResult.TotalCurrentLoad, 3)
                },
                Loops = loopResults.ToArray(),
                Modules = new PanelModulesValidationViewModel
                {
                    ValidationStatus = overallResult.PanelResult.ValidationStatus.Status,
                    ValidationMessage = overallResult.PanelResult.ValidationStatus.Message,
                    Modules = overallResult.PanelResult.Modules,
                    TotalNumberOfModules = overallResult.PanelResult.Modules.Count,
                    TotalCurrentInNormalOperation = (float)Math.Round(overallResult.PanelResult.TotalModulesCurrentInNormalOperation, 2),
                    TotalCurrentInAlarmMode = (float)Math.Round(overallResult.PanelResult.TotalModulesCurrentInAlarmMode, 2),
                    CurrentPowerUsagePercentage = (float)Math.Round((massiveAlarmCurrent / Current), 3),
                    AUXCurrentInAlaramMode = (int)overallResult.PanelResult.AuxAlaramCurrent,
                    AUXCurrentInNormalMode = (int)overallResult.PanelResult.AuxStandbyCurrent
                },
                AuxCircuitsAttached = overallResult.AuxCircuitsAttached,
                AuxCircuitDetails = overallResult.AuxCircuitDetails
            };
        }
        // Battery Sizing Validation
        private ValidationDetails ValidateBattery(BatteryCalculationResult overallResult)
        {
            // Three-way result based only on required capacity: Fail above the selected size
            // divided by 1000, Warn above 80 percent of that, Pass otherwise. With
            // BatterySizeSelected 12000, a requirement of 13 fails, 10 warns because it is over
            // 9.6, and 9 passes.
            var batteryValidationDetails = new ValidationDetails();
            var thresholdCurrent = overallResult.BatterySizeSelected * 0.8;
            bool hasMaxPowerConsumption = false;
            bool hasThreshold = false;
            //Case 2 - Battery Capacity
            hasMaxPowerConsumption = overallResult.PanelResult.BatteryCapacityRequired > (overallResult.BatterySizeSelected / 1000);
            // Checked after hasMaxPowerConsumption in the branches below, so a value above both
            // limits reports Fail and never Warn.
            hasThreshold = overallResult.PanelResult.BatteryCapacityRequired > (thresholdCurrent / 1000);

            if (hasMaxPowerConsumption)
            {
                batteryValidationDetails.Status = CalculatorValidationStatus.Fail;
                batteryValidationDetails.Component = Localizer["battery-calculator-service.battery-usage"].Value ?? "";
                batteryValidationDetails.Message = Localizer["battery-calculator-service.validationDetails.message.max"].Value ?? "";
            }
            else if (hasThreshold)
            {
                batteryValidationDetails.Status = CalculatorValidationStatus.Warn;
                batteryValidationDetails.Component = Localizer["battery-calculator-service.battery-usage"].Value ?? "";
                batteryValidationDetails.Message = Localizer["battery-calculator-service.validationDetails.message.80"].Value ?? "";
            }
            else
            {
                batteryValidationDetails.Status = CalculatorValidationStatus.Pass;
                batteryValidationDetails.Component = Localizer["battery-calculator-service.battery-usage"].Value ?? "";
                batteryValidationDetails.Message = Localizer["battery-calculator-service.validationDetails.message.all"].Value ?? "";
            }
            return batteryValidationDetails;
        }

        /// <summary>
        /// Overall validation. The result is Fail when any loop or the panel failed, when required
        /// capacity exceeds the selected size divided by 1000, or when total current exceeds the
        /// selected size. The result is Warn for the same checks with warnings and the 80 percent
        /// threshold. Fail is tested first, so a result matching both conditions is reported as
        /// Fail.
        /// </summary>
        public ValidationDetails Validate(BatteryCalculationResult overallResult)
        {
            ValidationDetails validationDetails = new ValidationDetails();
            float massiveAlarmCurrent = overallResult.PanelResult.TotalModulesCurrentInAlarmMode > overallResult.PanelResult.TotalModulesCurrentInNormalOperation ?
                                               overallResult.PanelResult.TotalModulesCurrentInAlarmMode
                                               : overallResult.PanelResult.TotalModulesCurrentInNormalOperation;

            float TotalLoopCurrentCoalesced = overallResult.PanelResult.TotalLoopCurrentInAlarmMode > overallResult.PanelResult.TotalLoopCurrentInNormalOperation ?
                                               overallResult.PanelResult.TotalLoopCurrentInAlarmMode
                                               : overallResult.PanelResult.TotalLoopCurrentInNormalOperation;

            // Total current is the larger loop current plus the larger module current; loops at
            // alarm 800 and normal 500 with modules at alarm 300 and normal 400 give 800 + 400 =
            // 1200.
            var totalCurrentConsumption = TotalLoopCurrentCoalesced + massiveAlarmCurrent;

            // 80 percent of the selected size; it is compared directly against total current and,
            // divided by 1000, against required capacity.
            var thresholdCurrent = overallResult.BatterySizeSelected * 0.8;

            // Case 1 : Invalid - Max Current Consumption 100
            bool hasMaxPowerConsumption = overallResult.LoopResults.Any(a => a.ValidationStatus.Status == CalculatorValidationStatus.Fail) ||
                                 overallResult.PanelResult.ValidationStatus.Status == CalculatorValidationStatus.Fail ||
                                 overallResult.PanelResult.BatteryCapacityRequired > (overallResult.BatterySizeSelected / 1000) ||
                                 (totalCurrentConsumption > overallResult.BatterySizeSelected);

            //Case 2 - Battery Capacity
            bool hasThreshold = overallResult.LoopResults.Any(a => a.ValidationStatus.Status == CalculatorValidationStatus.Warn) ||
                        overallResult.PanelResult.ValidationStatus.Status == CalculatorValidationStatus.Warn ||
                        overallResult.PanelResult.BatteryCapacityRequired > (thresholdCurrent / 1000) ||
                        (totalCurrentConsumption > thresholdCurrent);

            if (hasMaxPowerConsumption)
            {
                // The Fail message explains the first matching cause in priority order: a failed
                // loop, then required capacity above the battery, then total current above the
                // selected size.
                bool hasLoop = overallResult.LoopResults.Any(a => a.ValidationStatus.Status == CalculatorValidationStatus.Fail);
                validationDetails.Status = CalculatorValidationStatus.Fail;
                if (hasLoop)
                {
                    LoopCalculationResult invalidLoop = overallResult.LoopResults.FirstOrDefault(a => a.ValidationStatus.Status == CalculatorValidationStatus.Fail);
                    validationDetails.Component = Localizer["battery-calculator-service.loop-calculation-result.loop"].Value ?? "";
                    validationDetails.Message = Localizer["battery-calculator-service.validationDetails.message.loop"].Value ?? "";
                }
                else if (overallResult.PanelResult.BatteryCapacityRequired > (overallResult.BatterySizeSelected / 1000))
                {
                    validationDetails.Component = Localizer["battery-calculator-service.validationDetails.message.component.overall"].Value ?? "";
                    validationDetails.Message = Localizer["battery-calculator-service.validationDetails.message.loop.beyond"].Value ?? "";
                }
                else
                {
                    validationDetails.Component = Localizer["battery-calculator-service.validationDetails.message.component.overall"].Value ?? "";
                    validationDetails.Message = Localizer["battery-calculator-service.validationDetails.message.loop.maxcurrent"].Value ?? "";
                }
            }
            else if (hasThreshold)
            {
                // The Warn message follows the same priority: a warned loop, then required
                // capacity above the 80 percent threshold, then total current above it.
                bool hasLoop = overallResult.LoopResults.Any(a => a.ValidationStatus.Status == CalculatorValidationStatus.Warn);
                validationDetails.Status = CalculatorValidationStatus.Warn;

                // Localized phrase used to tell power-consumption loop warnings apart from other
                // loop warnings below.
                string warningMessage = Localizer["battery-calculator-service.loop-calculation-result.loop-power-consumption.third"].Value ?? "";
                if (hasLoop)
                {
                    // Each warned loop is handled in LoopResults order and each one replaces the
                    // previous Component and Message, so the text comes from the last warned loop.
                    // When the loop's message contains the power-consumption phrase, it is
                    // appended in lower case to the config prefix; otherwise the generic max
                    // message is used.
                    overallResult.LoopResults.Where(x=>x.ValidationStatus.Status == CalculatorValidationStatus.Warn)?.ToList().ForEach(x =>
                    {
                        validationDetails.Component = Localizer["battery-calculator-service.loop-calculation-result.loop"].Value ?? "";
                        if (x.ValidationMessage.Contains(warningMessage))
                        { 
                            validationDetails.Message =  Localizer["battery-calculator-service.validationDetails.message.loop.config"].Value+x.ValidationMessage.ToLower();
                        }
                        else
                        {
                            validationDetails.Message = Localizer["battery-calculator-service.validationDetails.message.loop.max"].Value ?? "";
                        }
                    });
                    
                }
                else if (overallResult.PanelResult.BatteryCapacityRequired > (thresholdCurrent / 1000))
                {
                    validationDetails.Component = Localizer["battery-calculator-service.validationDetails.message.component.overall"].Value ?? "";
                    validationDetails.Message = Localizer["battery-calculator-service.validationDetails.message.battery"].Value ?? "";
                }
                else
                {
                    validationDetails.Component = Localizer["battery-calculator-service.validationDetails.message.component.overall"].Value ?? "";
                    validationDetails.Message = Localizer["battery-calculator-service.validationDetails.message.total"].Value ?? "";
                }
            }
            else
            {
                validationDetails.Status = CalculatorValidationStatus.Pass;
                validationDetails.Component = Localizer["battery-calculator-service.validationDetails.message.component.overall"].Value ?? "";
                validationDetails.Message = Localizer["battery-calculator-service.validationDetails.message.overall"].Value ?? "";
            }
            return validationDetails;
        }

        /// <summary>
        /// Picks the smallest battery that covers the requirement from a brand-dependent slice of
        /// the catalogue. The two brand ids checked below use the last five entries; every other
        /// brand uses all entries except those five, so the result depends on the order the
        /// repository returns them in.
        /// </summary>
        private BatterySizes DeriveSuggestedBatteryDetails(float requiredCapacity, int brandId, float batterySizeSelected)
        {
            List<BatterySizes> batterySizes = batteryCalcCrudOperations.GetBatterySizes().BatterySizes;
            if (brandId == Constants.BrandId_NotifierEN || brandId == Constants.XtrailsBrandId)
            {
                batterySizes = batterySizes.TakeLast(5).ToList();
            }
            else
            {
                batterySizes = batterySizes.SkipLast(5).ToList();
            }
            // With sizes 7, 12 and 17 and a requirement of 8.2, the capacities at or above 8.2 are
            // 12 and 17, and ordering by capacity picks 12.
            BatterySizes feasibleBatteryDetails = batterySizes.Where(x => x.BatteryCapacity >= requiredCapacity).OrderBy(y => y.BatteryCapacity).FirstOrDefault();
            // Falls back to a not-available entry with capacity 0 when nothing fits or when the
            // best fit is larger than the selected size divided by 1000; in the example, 12 is
            // kept only if BatterySizeSelected is at least 12000.
            if (feasibleBatteryDetails == null || feasibleBatteryDetails.BatteryCapacity > batterySizeSelected / 1000)
            {
                feasibleBatteryDetails = new BatterySizes() { BatteryName = Constants.BATTERY_NOT_AVAILABLE, BatteryCapacity = 0 };
            }
            return feasibleBatteryDetails;
        }

        private string DeriveSuggestedBatteryBoxDetails(BatterySizes suggestedBattery, int BrandID)
        {
            // The not-available placeholder is passed to the box lookup like any other suggestion.
            return this.batteryCalcCrudOperations.GetBatteryBoxDetails(BrandID, suggestedBattery);
        }
        public string GetBatteryDetails(int brandId, int panelVariantId)
        {
            return JsonConvert.SerializeObject(batteryCalcCrudOperations.GetBatteryDetails(brandId, panelVariantId));
        }

        /// <summary>
        /// Builds the report response from the view model and the original input. Devices and
        /// isolators are summed over all loops for the panel device count, and one
        /// LoopAndDeviceDetails is built per loop. Battery figures are copied across, and module
        /// rows are rebuilt from the panel module catalogue plus custom devices, with custom device
        /// currents recomputed from the raw input.
        /// </summary>
        private BatteryCalculatorReportResponse GetReportResponseJson(BatteryCalculationResultViewModel calculationResult, BatteryCalculatorInputConfig config)
        {
            var eqA = 0;
            // Total module quantity from the input; custom device quantities are added later for
            // NumberOfModule, so modules {2:1, 5:3} and one custom device of quantity 2 give 4 + 2
            // = 6.
            var modCount = config.PanelModules.Sum(x => x.Value);
            int customDeviceCount = 0;
            if (config.CustomDeviceAttached != null && config.CustomDeviceAttached.Length > 0)
            {
                foreach (CustomDeviceCalculationConfig customDevice in config.CustomDeviceAttached)
                {
                    customDeviceCount += customDevice.CustomDeviceQuantity;
                }
            }

            var pctLoopCurrent = 0f;
            var loopDetailsArr = new List<LoopAndDeviceDetails>();
            int countCall = 0;
            foreach (LoopCalculatorViewModel loopResult in calculationResult.Loops)
            {
                int totalDeviceCount = 0;
                countCall++;
                foreach (KeyValuePair<int, int> deviceType in loopResult.DeviceTypesAndCounts)
                {
                    //Only add device count
                    totalDeviceCount = totalDeviceCount + deviceType.Value;
                }

                // eqA gathers devices plus isolators across all loops; a loop with 20 devices and
                // 2 isolators and another with 15 and 0 give 37.
                eqA = eqA + totalDeviceCount + loopResult.QuantityOfIsolators;

                /* 
                    Its a worst case scenario, which means + sign is uses as opposed to MAX function
                    The percentage of loop current is calculated in BatteryCalcStrategy
                    */
                if (loopResult.IsWorstCaseScenario)
                {
                    pctLoopCurrent = loopResult.CurrentPowerUsagePercentage;
                }
                else
                {
                    // For other loops the percentage is the sum of the detector, module and
                    // intelligent base percentages; 0.2 + 0.15 + 0.05 gives 0.4.
                    pctLoopCurrent = loopResult.DetectorCurrentPowerUsagePercentage
                                    + loopResult.ModuleCurrentPowerUsagePercentage
                                    + loopResult.IntelligentBaseCurrentUsagePercentage;
                }

                // TotalCurrentConsumption is the larger of the loop's alarm and normal currents,
                // and NumberOfDevices repeats the loop's device-plus-isolator count as a float.
                var tempLoopDev = new LoopAndDeviceDetails()
                {
                    LoopName = loopResult.LoopLabel,
                    ValidationStatus = loopResult.ValidationStatus.ToString(),
                    PercentageLoopCurrentConsumed = pctLoopCurrent,
                    TotalCurrentInAlarmMode = loopResult.TotalCurrentInAlarmMode,
                    TotalCurrentInNormalOperation = loopResult.TotalCurrentInNormalOperation,
                    LoopNumber = loopResult.LoopNumber,
                    TotalCurrentConsumption = Math.Max(loopResult.TotalCurrentInAlarmMode, loopResult.TotalCurrentInNormalOperation),
                    NumberOfDevices = (totalDeviceCount + loopResult.QuantityOfIsolators) * 1.0f,
                    IsWorstCase = loopResult.IsWorstCaseScenario,
                    CableTypeName = loopResult.CableType,
                    CableLength = loopResult.CableLength,
                    QuantityOfIsolators = loopResult.QuantityOfIsolators,
                    QuantityOfRemoteLEDs = loopResult.QuantityOfRemoteLEDs,
                    MaxAdditionalLoopResistance = loopResult.MaxAdditionalLoopResistance,
                    Protocol = Convert.ToString(loopResult.Protocol),
                    MaxCommsDistanceToLoadForSpurWire = loopResult.MaxCommsDistanceToLoadForSpurWire,
                    NoOfIsolators = loopResult.NoOfIsolators
                };

                loopDetailsArr.Add(tempLoopDev);
            }

            // NumberOfDevices is the total across loops from eqA; PanelVariant holds the variant
            // id while PanelType holds the variant name.
            var panelInfoResponse = new PanelInformation
            {
                NumberOfDevices = eqA,
                NumberofLoops = calculationResult.Loops.Length,
                PanelType = config.PanelVariant,
                PanelLabel = config.PanelLabel,
                PanelVariant = config.PanelVarID,
                PanelBrand = config.BrandId,
                OverallResult = calculationResult.OverallResult.ToString(),
                SlotLayout = config.SlotLayout
            };

            var batteryRequirements = new BatteryRequirement
            {
                RequiredCapacity = calculationResult.Battery.RequiredCapacity,
                RequiredNumberOfChargers = calculationResult.Battery.RequiredNumberOfChargers,
                SelectedBatterySize = calculationResult.Battery.SelectedBatterySize,
                SuggestedBatteryCapacity = calculationResult.Battery.SuggestedBatteryCapacity,
                SuggestedBatteryName = calculationResult.Battery.SuggestedBatteryName,
                SuggestedBatteryBox = calculationResult.Battery.SuggestedBatteryBox,
                ValidationMessage = calculationResult.Battery.ValidationMessage,
                AlarmLoadCurrentInAh = calculationResult.Battery.AlarmLoadCurrentInAh,
                BackupTimeAlarmOperationInHours = calculationResult.Battery.BackupTimeAlarmOperationInHours,
                BackupTimeAlarmOperationInMins = calculationResult.Battery.BackupTimeAlarmOperationInMins,
                BackupTimeNormalOperationInHours = calculationResult.Battery.BackupTimeNormalOperationInHours,
                BatteryCapacityRequiredInAlarm = calculationResult.Battery.BatteryCapacityRequiredInAlarm,
                BatteryCapacityRequiredInStandBy = calculationResult.Battery.BatteryCapacityRequiredInStandBy,
                BatteryCapacityRequiredForLoops = calculationResult.Battery.BatteryCapacityRequiredForLoops,
                BatteryCapacityRequiredForModules = calculationResult.Battery.BatteryCapacityRequiredForModules,
                BatteryPercentageForLoops = calculationResult.Battery.BatteryPercentageForLoops,
                BatteryPercentageForModules = calculationResult.Battery.BatteryPercentageForModules,
                DeratingFactor = calculationResult.Battery.DeratingFactor,
                SpareCapacity = calculationResult.Battery.SpareCapacity,
                StandByLoadCurrentInAh = calculationResult.Battery.StandByLoadCurrentInAh,
                TotalCurrentLoad = calculationResult.Battery.TotalCurrentLoad,
                ValidationStatus = calculationResult.Battery.ValidationStatus.ToString()
            };

            // Looks up the catalogue by variant name; each catalogue Id is parsed as an int to
            // match the input module key, and int.Parse throws on an Id that is not numeric.
            var panelModules = batteryCalcCrudOperations.GetPanelModules(config.BrandId, config.PanelVariant);
            List<PanelModules> modulesList = new List<PanelModules>();

            foreach (KeyValuePair<int, int> module in config.PanelModules)
            {
                // Modules with zero quantity, and keys with no catalogue match, produce no report
                // row.
                if (module.Value > 0)
                {
                    var temp = panelModules.Where(x => int.Parse(x.Id) == module.Key).FirstOrDefault();
                    if (temp != null)
                    {
                        PanelModules modules = new PanelModules();
                        // The PMB-AUX row adds the auxiliary circuit totals to the module's own
                        // scaled currents and reports the PMB count from the result instead of the
                        // input quantity. A per-unit alarm of 150 with quantity 2 and an aux total
                        // alarm of 60 gives 300 + 60 = 360.
                        if (temp.Modules == "PMB-AUX")
                        {
                            var pmbAlarm = (float)System.Math.Round(float.Parse(temp.Alarms) * module.Value, 2);
                            var pmbQuiecent = (float)System.Math.Round(float.Parse(temp.Quiescent) * module.Value, 2);

                            var totalAlarm = pmbAlarm + calculationResult.AuxCircuitDetails.totalAlaram;
                            var totalQuiscent = pmbQuiecent + calculationResult.AuxCircuitDetails.totalQuiescent;

                            modules.AlarmCurrent = Convert.ToString(totalAlarm);
                            modules.QuiescentCurrent = Convert.ToString(totalQuiscent);
                            modules.Quantity = Convert.ToInt32(calculationResult.AuxCircuitDetails.pmbCount);
                        }
                        else
                        {
                            // Other modules scale the catalogue currents, stored as strings, by
                            // quantity and round to two decimals; 12.5 quiescent times 4 gives 50.
                            modules.AlarmCurrent = Convert.ToString((float)System.Math.Round(float.Parse(temp.Alarms) * module.Value, 2));
                            modules.QuiescentCurrent = Convert.ToString((float)System.Math.Round(float.Parse(temp.Quiescent) * module.Value, 2));
                            modules.Quantity = module.Value;
                        }

                        modules.PanelModuleName = temp.Modules;
                        modules.EnableAlarmLoadLimit = temp.EnableAlarmLoadLimit;
                        modules.Description = temp.ModuleType;

                        modulesList.Add(modules);
                    }
                }
            }

            if (config.CustomDeviceAttached != null && config.CustomDeviceAttached.Length > 0)
            {
                // Custom devices are appended as module rows after the catalogue modules, with
                // currents multiplied by quantity as in GetBatteryCalculationConfig; null entries
                // produce no row.
                foreach (CustomDeviceCalculationConfig nac in config.CustomDeviceAttached)
                {
                    if (nac != null)
                    {
                        PanelModules modules = new PanelModules();
                        modules.PanelModuleName = nac.CustomDeviceName;
                        modules.Quantity = nac.CustomDeviceQuantity;
                        modules.AlarmCurrent = Convert.ToString((float)System.Math.Round(nac.CustomDeviceAlaram * nac.CustomDeviceQuantity, 2));
                        modules.QuiescentCurrent = Convert.ToString((float)System.Math.Round(nac.CustomDeviceQuiscent * nac.CustomDeviceQuantity, 2));
                        modules.Description = nac.CustomDeviceDescription;
                        modulesList.Add(modules);
                    }
                }
            }

            // CurrentConsumed is the larger of the module alarm and normal totals;
            // CurrentPowerUsagePercentage is the fraction computed in
            // GetBatteryCalculationResultViewModel.
            var panelData = new PanelData
            {
                NumberOfModule = modCount + customDeviceCount,
                PanelModules = modulesList,
                CurrentPowerUsagePercentage = calculationResult.Modules.CurrentPowerUsagePercentage,
                CurrentConsumed = Math.Max(calculationResult.Modules.TotalCurrentInAlarmMode, calculationResult.Modules.TotalCurrentInNormalOperation)
            };

            BatteryCalculatorReportResponse reportResonse = new BatteryCalculatorReportResponse
            {
                batteryRequirement = batteryRequirements,
                loopDetails = loopDetailsArr.ToArray(),
                panelData = panelData,
                panelInformation = panelInfoResponse,
                auxCircuitsAttached = calculationResult.AuxCircuitsAttached
            };

            return reportResonse;
        }

        /// <summary>
        /// Saves a config. It gets the calculation id for the project, brand and battery calculator
        /// type, flattens module and device counts into CalculationParamters, then stores the
        /// config. The returned JSON holds calculationId and serialNo taken from the two items of
        /// the repository's tuple.
        /// </summary>
        public string SaveCalculationConfig(ExportImportProjectInfo<BatteryCalculatorInputConfig> config)
        {
            string calculationId = _commonCrudOperations.GetCalculationId(config.ProjectId, config.ExportInputConfig.BrandId, CalculatorType.Battery);
            config.CalculationId = calculationId;
            // Must run after CalculationId is set and before saving, so the stored record carries
            // the flattened parameters.
            ApplyPanelAndLoopDefaults(config);
            var resultPair = batteryCalcCrudOperations.SaveBatteryCalculationConfig(config);
            return JsonConvert.SerializeObject(new { calculationId = resultPair.Item1, serialNo = resultPair.Item2 });
        }

        /// <summary>
        /// Rebuilds CalculationParamters from the count dictionaries so the stored form holds
        /// position and quantity pairs: panel modules on the config and device types on each loop.
        /// PanelModules {3:2, 7:1} becomes two parameters, position 3 with quantity 2 and position
        /// 7 with quantity 1. Any earlier parameter lists are replaced.
        /// </summary>
        private void ApplyPanelAndLoopDefaults(ExportImportProjectInfo<BatteryCalculatorInputConfig> batteryCalcInputConfig)
        {
            var inputConfig = batteryCalcInputConfig.ExportInputConfig;

            // A config read from XML has no PanelModules (they are not serialized there) and keeps
            // the CalculationParamters it carries.
            if (inputConfig?.PanelModules != null)
            {
                inputConfig.CalculationParamters = new List<CalculationParamter>();
                foreach (KeyValuePair<int, int> module in inputConfig.PanelModules)
                {
                    CalculationParamter calculationParamter = new CalculationParamter();
                    calculationParamter.Position = module.Key;
                    calculationParamter.Quantity = module.Value;
                    inputConfig.CalculationParamters.Add(calculationParamter);
                }

                // Loop parameters are rebuilt only inside this branch, so a config without
                // PanelModules keeps its loops' existing CalculationParamters as well.
                foreach (LoopCalculatorViewModel loop in inputConfig.LoopsAttached)
                {
                    List<CalculationParamter> calculationParamterLoop = new List<CalculationParamter>();
                    foreach (KeyValuePair<int, int> deviceType in loop.DeviceTypesAndCounts)
                    {
                        CalculationParamter calculationParamter = new CalculationParamter();
                        calculationParamter.Position = deviceType.Key;
                        calculationParamter.Quantity = deviceType.Value;
                        calculationParamterLoop.Add(calculationParamter);
                    }

                    loop.CalculationParamters = calculationParamterLoop;
                }
            }
        }

        /// <summary>
        /// Imports a batch. The config gets a new GUID as its id, and each entry gets a serial
        /// number from the lookup, which is passed the numbers already assigned earlier in this
        /// batch. Entries matching the brand and variant constants checked below are moved to
        /// another variant constant, with a slot layout of 6 when it was 0 and a standard constant
        /// when none is set.
        /// </summary>
        public string ImportCalculationConfig(BatteryCalculatorDBConfig config)
        {
            List<int> serialnumber = new List<int>();
            config.Id = Guid.NewGuid().ToString();

            foreach (var header in config.batteryCalculatorInputConfigs)
            {
                string serialno = _commonCrudOperations.GetUniqueSerialNumberList(CalculatorType.Battery, config.ProjectId, config.Id, serialnumber, 1)[0];
                // The returned serial number string is converted to an int and added to the list,
                // so the next lookup in the loop sees it as taken.
                serialnumber.Add(CommonHelper.ToInt32(serialno));
                header.SerialNo = serialno.ToString();
                if (header.BrandId == Constants.BrandId_NotifierEN && header.PanelVariant == Constants.PanelVariant_Inspire)
                {
                    header.PanelVariant = Constants.PanelVariant_InspireE15;
                    header.SlotLayout = header.SlotLayout == 0 ? 6 : header.SlotLayout;
                    header.BatteryStandard = String.IsNullOrEmpty(header.BatteryStandard) ? Constants.Standard1 : header.BatteryStandard;
                }
            }
            return batteryCalcCrudOperations.ImportCalculationConfig(config);
        }

        /// <summary>
        /// Upgrades stored configs for two brand and variant combinations, and only when
        /// CalculationParamters exist and both aux totals are zero. NAC inputs are grouped four at
        /// a time, and each full group plus two empty Auxiliary Circuit entries becomes one board.
        /// The first PMBCount + 1 boards keep their NAC alarm and quiescent values, and later
        /// boards get zeros. Every NAC input is zeroed, and any exception is swallowed, leaving the
        /// config in whatever state it reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private void backWardCompabilityNACToAux(BatteryCalculatorInputConfig item)
        {
            // The variant check for brand 1 is case-insensitive and matches any name containing
            // the constant, while the check for brand 10 needs an exact match.
            if ((item.BrandId == 1 && item.PanelVariant.ToLower().Contains(Constants.PanelVariant_Inspire.ToLower())) ||
                (item.BrandId == 10 && item.PanelVariant == "XLS4000"))
            {
                try
                {
                    /*Backward compability to convert NAC to auxccirtuit when we changed the pmbthe calcualtion for PMB is too big to understand
                     *Only values are getting changes so  this conditon will convert the NAC as aux circuit if users have 
                    override data from NAC to PMB
                    */
                    if (item.CalculationParamters != null && item.CalculationParamters.Any() && item.AuxCircuitDetails.totalAlaram == 0 && item.AuxCircuitDetails.totalQuiescent == 0)
                    {
                        // Reads the quantity at position 7, or 0 when absent, caps it at 2 and
                        // writes the capped value back to every position-7 parameter; a stored 3
                        // becomes 2.
                        int PMBCount = item.CalculationParamters.Where(x => x.Position == 7).Select(x => x.Quantity).FirstOrDefault();

                        PMBCount = PMBCount > 2 ? 2 : PMBCount;
                        item.CalculationParamters.Where(x => x.Position == 7).ToList().ForEach(x => { x.Quantity = PMBCount; });

                        List<AuxiliaryCircuit> priorGorundaux = new List<AuxiliaryCircuit>();
                        List<AuxiliaryCircuit[]> circuitBoardDetails = new List<AuxiliaryCircuit[]>();
                        int i = 0;
                        int j = 0;
                        var noMoreNACValueChnages = false;
                        foreach (NACCalculationConfig nac in item.NACCircuitAttached)
                        {
                            // Names run NAC Circuit 1 to 4 within each board because i is reset to
                            // 0 after every group of four.
                            AuxiliaryCircuit nacTemp = new AuxiliaryCircuit()
                            {
                                name = $"NAC Circuit {i + 1}",
                                quiescent = noMoreNACValueChnages ? 0 : nac.NACQuiscent,
                                alaram = noMoreNACValueChnages ? 0 : nac.NACAlaram,
                                isNac = true,
                                showConfigure = false,
                                auxConfiguration = new List<AuxiliaryDeviceData>().ToArray()
                            };
                            priorGorundaux.Add(nacTemp);
                            //Circuit for PMB so bacgrund hardcoded
                            //Always 4 NAC so break then and create aux board
                            i++;
                            nac.NACAlaram = 0;
                            nac.NACQuiscent = 0;
                            if (i == 4)
                            {
                                j++;
                                AuxiliaryCircuit auxCircuit1 = new AuxiliaryCircuit()
                                {
                                    name = $"Auxiliary Circuit 1",
                                    quiescent = 0,
                                    alaram = 0,
                                    isNac = false,
                                    showConfigure = true,
                                    auxConfiguration = new List<AuxiliaryDeviceData>().ToArray()
                                };
                                priorGorundaux.Add(auxCircuit1);

                                AuxiliaryCircuit auxCircuit2 = new AuxiliaryCircuit()
                                {
                                    name = $"Auxiliary Circuit 2",
                                    quiescent = 0,
                                    alaram = 0,
                                    isNac = false,
                                    showConfigure = true,
                                    auxConfiguration = new List<AuxiliaryDeviceData>().ToArray()
                                };
                                priorGorundaux.Add(auxCircuit2);

                                circuitBoardDetails.Add(priorGorundaux.ToArray());

                                // With PMBCount 1, the first board sets j to 1 and the second to
                                // 2; 2 >= 2 turns the flag on, so NACs from the third board onward
                                // get zero values.
                                noMoreNACValueChnages = j >= PMBCount + 1;//adding one so we first cosider NAC to aux and then never use NAC
                                i = 0;
                                priorGorundaux = new List<AuxiliaryCircuit>();
                            }
                        }
                        // Replaces any existing aux circuits and writes fresh aux details with
                        // zero totals and the capped PMB count.
                        item.AuxCircuitsAttached = circuitBoardDetails;
                        item.AuxCircuitDetails = new AuxCircuitDetails
                        {
                            pmbCount = PMBCount,
                            totalAlaram = 0,
                            totalQuiescent = 0
                        };
                    }
                }
                catch (Exception)
                {
                    //Do nothing if not able to convert continue with saved configration
                }
            }
        }

        public void DeleteCalculationBatteryCalculator(string calculationid, string serialno)
        {
            // Passes the calculation id and serial number straight to the repository delete.
            batteryCalcCrudOperations.DeleteBatteryCalculationConfig(calculationid, serialno);
        }

        /// <summary>
        /// Finds the panel electrical basics by exact variant name, initializes their derived
        /// values on the returned object and hands it back; an unknown name throws
        /// ArgumentException.
        /// </summary>
        private PanelElectricalBasics CalculatePanelBasics(string panelVariantName)
        {
            var panelBasics = this.batteryCalcCrudOperations.GetPanelBasics().FirstOrDefault(p => p.PanelVariant == panelVariantName);

            if (panelBasics != null)
            {
                panelBasics.InitializeDerivedValues();
                return panelBasics;
            }
            else
            {
                throw new ArgumentException("could not retrieve details for panel");
            }
        }

        /// <summary>
        /// Exposes only DisplayName and IsDefault of each cable type to the client, serialized as
        /// JSON.
        /// </summary>
        public string GetCableTypes()
        {
            var allCableTypes = this.batteryCalcCrudOperations.GetCableTypes();
            List<CableTypeViewModel> neededCableTypes = new List<CableTypeViewModel>();
            foreach (var ct in allCableTypes)
            {
                neededCableTypes.Add(new CableTypeViewModel
                {
                    DisplayName = ct.DisplayName,
                    IsDefault = ct.IsDefault
                });
            }

            return JsonConvert.SerializeObject(neededCableTypes);
        }

        /// <summary>
        /// Single-loop calculation for the UI; this path does not apply ApplyDefaultsWhereRequired
        /// or the worst-case device substitution that GetBatteryCalculationConfig adds.
        /// </summary>
        public LoopCalculationResult CalculateLoopLimits(LoopCalculatorViewModel loopInputConfig)
        {
            var loopCalcConfig = GetLoopCalculationConfig(loopInputConfig);
            return calculationStrategy.GetLoopCalculationResults(loopCalcConfig);
        }

        // Gets all Loop Calculation Config which must be one from UI, one specific cable config and one from DB
        private LoopCalculationConfig GetLoopCalculationConfig(LoopCalculatorViewModel loopInputConfig)
        {

            // When this is null, the SLC capacities and AlarmLoadLimit stay 0 and the variant name
            // is left as the client sent it.
            PanelOptionsViewModel panelSepcificDetails = GetPanelSpecificDetails(loopInputConfig.BrandId, loopInputConfig.PanelVariantId);
            var maxSlcAlarmCapacity = 0f;
            var maxSlcStandByCapacity = 0f;
            int AlarmLoadLimit = 0;
            if (panelSepcificDetails != null)
            {
                maxSlcAlarmCapacity = (float)panelSepcificDetails.MaxSlcAlarmCapacity;
                maxSlcStandByCapacity = (float)panelSepcificDetails.MaxSlcStandByCapacity;
                AlarmLoadLimit = panelSepcificDetails.AlarmLoadLimit;
                // Get rid of unwanted spaces which may be introduced by the frontend application or in the index table
                loopInputConfig.PanelVariant = panelSepcificDetails.PanelVariant.Value.Replace(" ", "");
            }

            // Runs after the variant name is normalized because it looks devices up by
            // loopInputConfig.PanelVariant; GetLoopDeviceConfig and GetSimpleCalculationConfig in
            // the initializer use the same name.
            var deviceLimit = GetLoopDeviceLimits(loopInputConfig);

            // MaxCurrentAvailable uses MaxCurrentLimit unless its magnitude is within
            // float.Epsilon of zero, and then uses DefaultBatterySize times 1000, so 0 and 7 give
            // 7000. MaxLoopCurrent is the larger of the two SLC capacities, preferring the alarm
            // value on a tie.
            LoopCalculationConfig loopConfig = new LoopCalculationConfig
            {
                BrandId = loopInputConfig.BrandId,
                PanelVariant = loopInputConfig.PanelVariant,
                PanelVariantId = loopInputConfig.PanelVariantId,
                MaxCurrentAvailable = Math.Abs(loopInputConfig.MaxCurrentLimit) > float.Epsilon ? loopInputConfig.MaxCurrentLimit : loopInputConfig.DefaultBatterySize * 1000,
                DeviceTypesAndCounts = loopInputConfig.DeviceTypesAndCounts,
                ConfiguredLoopLength = loopInputConfig.CableLength,
                LoopModuleId = loopInputConfig.ModuleId,
                LoopNumber = loopInputConfig.LoopNumber,
                LoopLabel = loopInputConfig.LoopLabel,
                IsWorstCaseScenario = loopInputConfig.IsWorstCaseScenario,
                QuantityOfRemoteLEDs = loopInputConfig.QuantityOfRemoteLEDs,
                DefaultBatterysize = loopInputConfig.DefaultBatterySize,
                LoopProtocol = loopInputConfig.Protocol,
                QuantityOfIsolators = loopInputConfig.QuantityOfIsolators,
                LoopDeviceConfig = GetLoopDeviceConfig(loopInputConfig),
                SimpleCalculationData = GetSimpleCalculationConfig(loopInputConfig),
                AlarmLoadLimit = AlarmLoadLimit,
                MaxSlcAlarmCapacity = maxSlcAlarmCapacity,
                MaxSlcStandByCapacity = maxSlcStandByCapacity,
                MaxDetectorsCount = deviceLimit.MaximumDetectors,
                MaxModulesCount = deviceLimit.MaximumModules,
                MaxLoopCurrent = maxSlcAlarmCapacity >= maxSlcStandByCapacity ? maxSlcAlarmCapacity : maxSlcStandByCapacity,
                LimitToVDS2540 = loopInputConfig.LimitToVDS2540,
                NoOfIsolators = loopInputConfig.NoOfIsolators
            };

            // Only the brand checked here gets a resolved cable type and the extra electrical
            // settings; for other brands CableType is left unset on the loop config.
            if (loopInputConfig.BrandId == Constants.BrandId_NotifierEN)
            {
                loopConfig.CableType = GetCableType(loopInputConfig.CableType);
                // Must follow the cable type assignment, since it copies SpecificCableResistance
                // from loopConfig.CableType.
                UpdateNotifierENSpecificDetails(loopConfig);
            }

            return loopConfig;
        }

        /// <summary>
        /// Copies validation settings and panel basics onto the loop config. The duty factor
        /// depends on protocol: OPAL uses the OPAL factor and any other protocol uses the CLIP
        /// factor. Specific cable resistance comes from the resolved cable type, and
        /// CalculatePanelBasics throws when the variant name is unknown.
        /// </summary>
        private void UpdateNotifierENSpecificDetails(LoopCalculationConfig loopConfig)
        {

            var validations = this.batteryCalcCrudOperations.GetValidationSettings();
            var notifierPanelDetails = this.CalculatePanelBasics(loopConfig.PanelVariant);

            loopConfig.NumberOfConcurrentLeds = validations.NumberOfConcurrentLeds;
            loopConfig.SingleLedCurrent = validations.SingleLedCurrent;

            loopConfig.LoopDutyFactor = loopConfig.LoopProtocol == LoopProtocolForCalculator.OPAL ? validations.OpalProtocolLoopDutyFactor : validations.ClipProtocolLoopDutyFactor;
            loopConfig.DeviceMinVoltage = validations.DeviceMinVoltage;
            loopConfig.IsolatorCurrent = validations.IsolatorCurrent;
            loopConfig.IsolatorResistance = validations.IsolatorResistance;
            loopConfig.PanelBasics = notifierPanelDetails;
            loopConfig.SpecificCableResistance = loopConfig.CableType.SpecificResistance;
        }

        /// <summary>
        /// Resolves a cable type. An empty key gives the default type, and six legacy names are
        /// first mapped to current display names. An unknown name, or a match without a
        /// DisplayName, also falls back to the default type. The result is null when no cable type
        /// is marked as default.
        /// </summary>
        private CableType GetCableType(string keyValue)
        {
            var allCableTypes = this.batteryCalcCrudOperations.GetCableTypes();

            CableType selectedCableType = null;

            if (String.IsNullOrEmpty(keyValue))
            {
                selectedCableType = allCableTypes.FirstOrDefault(a => a.IsDefault);
            }
            else
            {
                // Legacy names are compared after trimming surrounding whitespace; two of the
                // legacy names map to the same current display name.
                if (keyValue.Trim() == "LappKabel 1708001, J-Y(ST)Y ,  2 x 0.8 mm")
                {
                    keyValue = "1x2x0.8mm²";
                }
                else if (keyValue.Trim() == "LappKabel 1708002, J-Y(ST)Y , 2 x 2 x 0.8 mm")
                {
                    keyValue = "2x2x0.8mm²";
                }
                else if (keyValue.Trim() == "FPPlus1.0mm")
                {
                    keyValue = "1x2x1.0mm²";
                }
                else if (keyValue.Trim() == "FP200 Gold 1.5mm")
                {
                    keyValue = "1x2x1.5mm²";
                }
                else if (keyValue.Trim() == "FP200 Gold 2.5mm")
                {
                    keyValue = "1x2x2.5mm²";
                }
                else if (keyValue.Trim() == "BICC MICC 1.5")
                {
                    keyValue = "1x2x1.5mm²";
                }
                // The empty CableType placeholder has no DisplayName, so a name that is not found
                // always reaches the default fallback below.
                selectedCableType = allCableTypes.FirstOrDefault(a => a.DisplayName == keyValue) ?? new CableType();
                if (String.IsNullOrEmpty(selectedCableType.DisplayName))
                {
                    selectedCableType = allCableTypes.FirstOrDefault(a => a.IsDefault);
                }
            }
            return selectedCableType;
        }

        /// <summary>
        /// Expands the loop's device counts into one PanelDetails entry per device, using the first
        /// device group returned for the panel; with no module data the list is empty.
        /// </summary>
        private List<PanelDetails> GetLoopDeviceConfig(LoopCalculatorViewModel loopConfig)
        {
            var moduleAndDevices = batteryCalcCrudOperations.GetModulesAndDevices(loopConfig.BrandId, loopConfig.PanelVariant, loopConfig.IsWorstCaseScenario);
            List<PanelDetails> allDevices = new List<PanelDetails>();
            if (moduleAndDevices != null)
            {
                allDevices = ResolveAndUnfoldDevices(moduleAndDevices.Select(x => x.DevicesModules).FirstOrDefault()?.ToArray(), loopConfig.DeviceTypesAndCounts);
            }
            return allDevices;
        }

        /// <summary>
        /// Returns the first group's SimpleCalculationData, or null when there is no module data or
        /// no group.
        /// </summary>
        private PanelDetails GetSimpleCalculationConfig(LoopCalculatorViewModel loopConfig)
        {

            var moduleAndDevices = batteryCalcCrudOperations.GetModulesAndDevices(loopConfig.BrandId, loopConfig.PanelVariant, loopConfig.IsWorstCaseScenario);
            if (moduleAndDevices == null)
            {
                return null;
            }
            var simpleCalculationData = moduleAndDevices.Select(x => x.SimpleCalculationData).FirstOrDefault();


            return simpleCalculationData;
        }



        // This method of resolving devices from masterKey to will be required anywhere calculations will be done, so intentionally placed here for now.
        private List<PanelDetails> ResolveAndUnfoldDevices(PanelDetails[] allDevices, Dictionary<int, int> deviceTypesAndCounts)
        {

            List<PanelDetails> devices = new List<PanelDetails>();
            if (deviceTypesAndCounts.Any())
            {
                foreach (var deviceId in deviceTypesAndCounts.Keys)
                {
                    var device = allDevices != null ? allDevices.FirstOrDefault(d => d.Id.Equals(deviceId)) : null;
                    if (device != null)
                    {
                        var deviceCount = deviceTypesAndCounts[deviceId];
                        for (var n = 0; n < deviceCount; n++)
                        {
                            devices.Add(device);
                        }
                    }
                }
            }
            return devices;
        }

        /// <summary>
        /// Returns the first group's MaxDetectorCount and MaxModuleCount as a named tuple, or zeros
        /// when no group exists.
        /// </summary>
        private (int MaximumDetectors, int MaximumModules) GetLoopDeviceLimits(LoopCalculatorViewModel loopConfig)
        {

            var moduleAnddevices = this.batteryCalcCrudOperations.GetModulesAndDevices(loopConfig.BrandId, loopConfig.PanelVariant, loopConfig.IsWorstCaseScenario);

            var selectedPanelOption = moduleAnddevices.FirstOrDefault();

            var moduleOrDetectorMaximumCount = 0;
            var intelligentBaseMaximumCount = 0;

            if (selectedPanelOption != null)
            {
                moduleOrDetectorMaximumCount = selectedPanelOption.MaxDetectorCount;
                intelligentBaseMaximumCount = selectedPanelOption.MaxModuleCount;
            }

            return (MaximumDetectors: moduleOrDetectorMaximumCount, MaximumModules: intelligentBaseMaximumCount);

        }

        public List<BatteryStandard> GetBatteryStandards()
        {
            // Returns the repository's battery standards list unchanged.
            var batteryStandards = this.batteryCalcCrudOperations.GetBatteryStandards();
            return batteryStandards;
        }

        /// <summary>
        /// Returns null when the brand has no options or when no option's variant has this id.
        /// </summary>
        private PanelOptionsViewModel GetPanelSpecificDetails(int brandId, int panelVariantId)
        {
            var panelSpecificOptions = this.batteryCalcCrudOperations.GetPanelOptions(brandId);
            return panelSpecificOptions?.FirstOrDefault(a => a.PanelVariant.Id == panelVariantId);
        }

        public List<string> GetDeviceFamily()
        {
            // Enum.GetNames returns the member names ordered by their underlying values.
            return Enum.GetNames(typeof(DeviceFamily)).ToList();
        }

        public List<string> GetLoopProtocols()
        {
            // Same as GetDeviceFamily, for the LoopProtocol enum.
            return Enum.GetNames(typeof(LoopProtocol)).ToList();
        }

        public string GetAuxiliaryDevices(int brandId, int panelVariantId, string protocol, string deviceFamily)
        {
            // Serializes the auxiliary devices that match all four filters with Json.NET.
            return JsonConvert.SerializeObject(this.batteryCalcCrudOperations.GetAuxiliaryDevices(brandId, panelVariantId, protocol, deviceFamily));
        }
        /// <summary>
        /// Fills the report's fixed labels from the localizer and builds the LoopLabels set that
        /// every table row shares. Labels come out as empty strings when the localized value is
        /// null.
        /// </summary>
        public DevexpressReportDataSource.Labels GetLabelsLocalization(DevexpressReportDataSource.Labels obj, BatteryCalculatorInputConfig configurationInput)
        {
            string ProjectName = configurationInput.ReportHelper?.ProjectName;
            string ReportBy = configurationInput.ReportHelper?.ReportBy;
            string batteryCalc = Localizer["report.title"].Value ?? "";
            // The title is prefixed with the project name and a hyphen when one is given, so a
            // project named Site A gives Site A-, then the title; otherwise the title is used
            // alone.
            obj.lblCalculationName = !String.IsNullOrEmpty(ProjectName) ? ProjectName + "-" + batteryCalc : batteryCalc;
            obj.lblPanelInformation = Localizer["report.panel.title"].Value ?? "";
            obj.lblPanelVariant = Localizer["panel.panelVariantTitle"].Value ?? "";
            obj.lblPanelName = Localizer["panel-name"].Value ?? "";
            obj.lblTotalSlots = Localizer["report.noOfSlots"].Value ?? "";
            obj.lblAvailableSlots = Localizer["report.availableSlots"].Value ?? "";
            obj.lblNoOfLoops = Localizer["report.noOfLoops"].Value ?? "";
            obj.lblNoOfDevices = Localizer["report.noOfdevices"].Value ?? "";
            obj.lblStatus = Localizer["report.status"].Value ?? "";
            obj.lblBatteryCharger = Localizer["report.batteryReq.title"].Value ?? "";
            obj.lblNormalOperation = Localizer["report.normal.operation"].Value ?? "";
            obj.lblHours = Localizer["report.hours"].Value ?? "";
            obj.lblInAlarm = Localizer["report.in.alarm"].Value ?? "";
            obj.lblMins = Localizer["report.mins"].Value ?? "";
            obj.lblSuggBattery = Localizer["battery.suggested"].Value ?? "";
            obj.lblSuggCapacity = Localizer["suggested.capacity"].Value ?? "";
            obj.lblReqCapacity = Localizer["battery.capacity"].Value ?? "";
            obj.lblSugBattBox = Localizer["suggested.battbox"].Value ?? "";
            obj.lblStandbyLoad = Localizer["required.standby"].Value ?? "";
            obj.lblStandbyCurrent = Localizer["standby.current"].Value ?? "";
            obj.lblPanelNormal = Localizer["panel.normal.operation"].Value ?? "";
            obj.lblHour = Localizer["report.hour"].Value ?? "";
            obj.lblAlarmLoad = Localizer["required.alarm"].Value ?? "";
            obj.lblAlarmLoadCurrent = Localizer["report.alarmLoad"].Value ?? "";
            obj.lblPanelinAlarm = Localizer["report.panelAlarm"].Value ?? "";
            obj.lblTotalCurrentLoad = Localizer["total.current.load"].Value ?? "";
            obj.lblMultiplyDerating = Localizer["multiply.derating"].Value ?? "";
            obj.lblAddingSpare = Localizer["multiply.sparecapacity"].Value ?? "";
            obj.lblTotalAH = Localizer["total.ah.required"].Value ?? "";
            obj.lblOverallBattery = Localizer["overall.battery.usage"].Value ?? "";
            obj.lblMaxBatteryCap = Localizer["report-max-battery-capacity"].Value ?? "";
            obj.lblPanelComCircuit = Localizer["panel-components-circuits"].Value ?? "";
            obj.lblNoPanelComCircuit = Localizer["no-panel-components-circuits"].Value ?? "";
            obj.lblReportBy = Localizer["reported-by"].Value ?? "";
            obj.lblPage = Localizer["page"].Value ?? "";

            bool hasSounderApplied = configurationInput.IsSounderCircuit;
            DevexpressReportDataSource.LoopLabels loopLabels = new DevexpressReportDataSource.LoopLabels();
            // The NAC column caption switches to the sounder resource when IsSounderCircuit is set
            // on the input.
            string lblNacOrSounder = hasSounderApplied ? Localizer["report-Sounder"].Value ?? "" : Localizer["battery-calculator-service.nac"].Value ?? "";
            loopLabels.lblNacOrSounder = lblNacOrSounder;
            loopLabels.lblLoopProtocol = Localizer["report-loop-protocol"].Value ?? "";
            loopLabels.lblMaxCableLength = Localizer["report-max-cable-length"].Value ?? "";
            loopLabels.lblMaxAddLoopResistance = Localizer["report-loop-resistance"].Value ?? "";
            loopLabels.lblMaxCommsDistance = Localizer["report-distance-to-load"].Value ?? "";
            loopLabels.lblIsolators = Localizer["report-isolators"].Value ?? "";
            loopLabels.lblCableType = Localizer["report-cable-type"].Value ?? "";
            loopLabels.lblExtIsolators = Localizer["report-number-of-isolators"].Value ?? "";
            loopLabels.lblRemoteLEDs = Localizer["report-number-of-remote-led"].Value ?? "";
            loopLabels.lblDeviceName = Localizer["report.device"].Value ?? "";
            loopLabels.lblDescription = Localizer["description"].Value ?? "";
            loopLabels.lblQuantity = Localizer["quantity"].Value ?? "";
            loopLabels.lblQuiescent = Localizer["quiescent"].Value ?? "";
            loopLabels.lblAlarm = Localizer["alarm"].Value ?? "";
            loopLabels.lblNoOfDevices = Localizer["report.noOfdevices"].Value ?? "";
            string batSharing = Localizer["report.batterysharing"].Value ?? "";
            loopLabels.lblBatSharing = batSharing;
            obj.LoopLabels = loopLabels;

            return obj;
        }



    }
}
