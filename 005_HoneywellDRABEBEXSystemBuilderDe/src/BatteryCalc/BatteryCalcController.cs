using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.BatteryCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.BatteryCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.ConfigCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.WebAPI.Controllers.BatteryCalc
{
    /// <summary>
    /// Contains Batter Calculator APIs 
    /// </summary>
    [Route("api/v{version:apiVersion}/batterycalculation")]
    public class BatteryCalcController : AbstractController
    {
        /// <summary>
        /// Assigned once by the constructor; every endpoint forwards to this service and only
        /// translates exceptions into status codes.
        /// </summary>
        private readonly IBatteryCalculatorService batteryCalculatorService;
        /// <summary>
        /// Intializes a new object of type BatteryCalcController
        /// </summary>
        /// <param name="logger"> Object of type ILogger  passed to the base controller.</param>
        /// <param name="batteryCalculatorService">Object of type IBatteryCalculatorService passed from Dependency injection.</param>
        public BatteryCalcController(ILogger logger, IBatteryCalculatorService batteryCalculatorService) : base(logger)
        {
            // Set before logging so the debug message names this controller.
            EntityName = nameof(BatteryCalcController);
            this.batteryCalculatorService = batteryCalculatorService;
            CommonLogger.Debug(EntityName + " is created");
        }

        /// <summary>
        /// Gets the Panel Option for the Battery Calculator
        /// </summary>
        /// <param name="brandId">BrandID is the ID of the Brand.</param>
        /// <returns>ActionResult</returns>
        [HttpGet("paneloptions")]
        public IActionResult GetPanelOptions(int brandId)
        {
            try
            {
                // The service returns a pre-serialized string, and Ok sends it as a string body
                // rather than as a serialized object.
                string panelOptions = batteryCalculatorService.GetPanelOptions(brandId);
                return Ok(panelOptions);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal(
                   $"Exception while retrieving available panels, panelOptions: {ex}");
                return StatusCode(500);
            }
        }

        /// <summary>
        /// Gets the Battery Requirements.
        /// </summary>
        /// <returns>ActionResult</returns>
        [HttpGet("batteryrequirements")]
        public IActionResult GetBatteryRequirements()
        {
            try
            {
                // Same as the panel options: a ready-made string is returned as is.
                string batteryRequirements = batteryCalculatorService.GetBatteryRequirements();
                return Ok(batteryRequirements);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal(
                   "Exception while retrieving batteryRequirements: " + ex.StackTrace);
                return StatusCode(500);
            }
        }

        /// <summary>
        /// Gets the Battery Standards.
        /// </summary>
        /// <returns>ActionResult</returns>
        [HttpGet("batterystandards")]
        public IActionResult GetBatteryStandards()
        {
            try
            {
                // Unlike the neighbouring lookups, this result is not typed as string, so it goes
                // through the normal output formatting.
                var batteryStandards = batteryCalculatorService.GetBatteryStandards();
                return Ok(batteryStandards);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal(
                   "Exception while retrieving batteryRequirements: " + ex.StackTrace);
                return StatusCode(500);
            }
        }


        /// <summary>       
        /// Gets the Modules and Devices internall connected to the panel and the Extendable 
        /// modules that is compatible with panel and selectedModules.
        /// </summary>
        /// <param name="brandId">BrandId is the foreign key for the Panel type.</param>
        /// <param name="panelVariantId">PanelVariantId it is the ID of the Panel .</param>
        /// <param name="protocol">Protocol is the protocol such as MultiCEI, FastNet etc.</param>
        /// <param name="deviceFamily">DeviceFamily is device Family type such as Apollo, Galaxy etc.</param>
        /// <returns>It returns particular Module or Device details available based on Panel.
        /// Also returns the Extendable Modules attached to the panel and selected modules 
        /// along with the internally connected devices and modules that is compatible with 
        /// panel and selected modules </returns>
        [HttpGet("getmodulesanddevices")]
        public IActionResult GetModulesAndDevices(int brandId, int panelVariantId, string protocol = null, string deviceFamily = null)
        {
            try
            {
                // protocol and deviceFamily default to null when the query omits them, and the
                // service receives those nulls unchanged.
                string moduleList = batteryCalculatorService.GetModulesAndDevices(brandId, panelVariantId, protocol, deviceFamily);
                return Ok(moduleList);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal("Exception while retrieving the Modules and Devices: " + ex.StackTrace);
                return StatusCode(500);
            }
        }

        /// <summary>       
        /// Gets the Panel Modules according to BrandId,panelVariantId .
        /// </summary>
        /// <param name="brandId">BrandId is the foreign key for the Panel type.</param>
        /// <param name="panelVariantId">PanelVariantId it is the ID of the Panel .</param>
        /// <returns>It returns particular Module or Device details available based on Panel.
        /// Also returns the Extendable Modules attached to the panel and selected modules
        /// along with the internally connected devices and modules that is compatible with 
        /// panel and selected modules</returns>
        [HttpGet("getpanelmodules")]
        public IActionResult GetPanelModules(int brandId, int panelVariantId)
        {
            try
            {
                // A missing brandId or panelVariantId binds as 0 rather than failing, so the
                // service sees 0.
                string deviceResult = batteryCalculatorService.GetPanelModules(brandId, panelVariantId);

                return Ok(deviceResult);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal("Exception while retrieving device: " + ex.StackTrace);
                return StatusCode(500);
            }
        }
        
        /// <summary>       
        /// Getting the Loop cards available for particular brand id and panel variant id
        /// </summary>
        /// <param name="brandId">BrandId is the foreign key for the Panel type.</param>
        /// <param name="panelVariantId">PanelVariantId it is the ID of the Panel .</param>
        /// <param name="NoOfLoopSelected">NoOfLoopSelected is the no of the loop selected in the Panel config.</param>
        /// <returns>It returns particular Module or Device details available based on Panel.
        /// Also returns the Extendable Modules attached to the panel and selected modules 
        /// along with the internally connected devices. </returns>
        [HttpGet("getloopcard")]
        public IActionResult GetLoopCard(int brandId, int panelVariantId, int NoOfLoopSelected)
        {
            try
            {
                // NoOfLoopSelected becomes 0 when absent from the query, and 0 is passed straight
                // to the service.
                string cards = batteryCalculatorService.GetLoopCard(brandId, panelVariantId, NoOfLoopSelected);

                return Ok(cards);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal("Exception while retrieving device: " + ex.StackTrace);
                return StatusCode(500);
            }
        }

        /// <summary>
        /// Getting the Printable Report in either Excel Or PDF format.
        /// </summary>
        /// <param name="configuration">It accepts battery calculator input configuration</param>
        /// <param name="language">language It is the language for the report</param>
        /// <returns> This endpoint returns the report file as stream output.</returns>
        [HttpPost("report")]
        public IActionResult GetPrintableReport([FromBody] BatteryCalculatorInputConfig configuration ,string language)
        {
            try
            {
                // The culture is switched only when a language is supplied; otherwise the request
                // keeps the culture it already has.
                if(language != null)
                {
                    // The UI culture is set before the report is built so localized resources
                    // resolve in the requested language. An unknown culture name throws inside
                    // this try and so becomes 500.
                    CultureInfo.CurrentUICulture = new CultureInfo(language);
                };
                    // The service builds the whole response itself (the PDF or Excel file result),
                    // so it is returned directly instead of being wrapped in Ok.
                    return batteryCalculatorService.GetPdfOrExcel(configuration);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal("Exception while creating calculation report: " + ex.StackTrace);
                return StatusCode(500);
            }
        }

        /// <summary>
        /// Getting the Power consumption for Battery and Aux 24V based on the config inputs 
        /// entered by the user.
        /// </summary>
        /// <param name="config">It accepts battery calculator input configuration</param>
        /// <param name="language">language It is the language for the report</param>
        /// <returns> This endpoint returns the Calculated Power consumption and also the 
        /// Adequacy Report </returns>
        [HttpPost("calculate")]
        public IActionResult CalculateConsumtions([FromBody] BatteryCalculatorInputConfig config, string language)
        {
            // This logs the whole config through its ToString before any validation runs.
            CommonLogger.Info($"Enrty to calculate Method {config}");

            // This runs before both the ModelState check and the try block, so an unknown culture
            // name is not caught by the handlers below.
            if(language !=null)
            {
                // The localized text in the result view model depends on this culture being set
                // before ExecuteCalculations.
                CultureInfo.CurrentUICulture = new CultureInfo(language);
            };

            // Validation is checked after the culture switch, so a rejected request has still
            // changed the current UI culture.
            if (!ModelState.IsValid)
            {
                CommonLogger.Error($"Received invalid config data: {config}");
                return BadRequest(ModelState);
            }

            try
            {
                // The result includes both the consumption figures and the adequacy report, and it
                // is returned in one 200 body.
                BatteryCalculationResultViewModel resultTuple = batteryCalculatorService.ExecuteCalculations(config);

                return Ok(resultTuple);
            }
            catch (ArgumentException argExcep)
            {
                CommonLogger.Error("Argument Exception " + argExcep.StackTrace);
                return BadRequest(argExcep.Message);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal("Exception Occured While performing Calculation - " + ex.StackTrace);
                return StatusCode(500);
            }
        }

        /// <summary>       
        /// Calcuated Battery Calculator calculations saved untill now for specific project
        /// </summary>
        /// <returns>List of Run Battery Calculator Id </returns>
        [HttpGet("getsavedcalculationslist")]
        public IActionResult GetBatteryCalculations(string projectId)
        {
            try
            {
                // projectId binds as null when omitted and is passed on without checks.
                List<CalculationViewModel> calculations = batteryCalculatorService.GetBatteryCalculationList(projectId);

                return Ok(calculations);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal("Exception Occured while fetching the project data - " + ex.StackTrace);
                return StatusCode(500);
            }
        }

        /// <summary>       
        /// Save Battery Calculator Calculation Config after performing Calculations
        /// </summary>
        /// <param name="config"> Calculator config to be stored in database.</param>
        /// <returns>ActionResult the Calculator Config Config Id stored in database.</returns>
        [HttpPost("savecalculationconfig")]
        public IActionResult SaveCalculationConfig([FromBody] ExportImportProjectInfo<BatteryCalculatorInputConfig> config)
        {
            // The wrapped config is validated before saving; an invalid one is answered with 400
            // and its ModelState errors.
            if (!ModelState.IsValid)
            {
                CommonLogger.Error($"Received invalid config data: {config}");
                return BadRequest(ModelState);
            }

            try
            {
                // The id of the stored calculation is returned as the response body.
                string calculationId = batteryCalculatorService.SaveCalculationConfig(config);
                return Ok(calculationId);
            }
            catch (ArgumentException argExcep)
            {
                CommonLogger.Error("Exception Occured While exporting to XML : " + argExcep.StackTrace);
                return BadRequest(argExcep.Message);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal("Exception Occured While exporting to XML - " + ex.StackTrace);
                return StatusCode(500);
            }
        }

        /// <summary>       
        /// Save Battery Calculator Calculation Config before calculating the current
        /// </summary>
        /// <param name="config"> Calculator config to be stored in database.</param>
        /// <returns>ActionResult the Calculator Config Config Id stored in database.</returns>
        [HttpPost("importcalculationconfig")]
        [Consumes("text/xml")]
        public IActionResult ImportCalculationConfig([FromBody] BatteryCalculatorDBConfig config)
        {         
            try
            {
                // The returned id can be used with getcalculationconfig to read the imported
                // config back.
                string calculationId = batteryCalculatorService.ImportCalculationConfig(config);

                return Ok(calculationId);
            }
            catch (ArgumentException argExcep)
            {
                CommonLogger.Error("Exception Occured While exporting to XML : " + argExcep.StackTrace);
                return BadRequest(argExcep.Message);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal("Exception Occured While exporting to XML - " + ex.StackTrace);
                return StatusCode(500);
            }
        }

        /// <summary>       
        /// Gets the saved Battery Calculator input config for a calculation
        /// </summary>
        /// <returns>The saved Battery Calculator input config </returns>
        [HttpGet("getcalculationconfig")]
        public IActionResult GetCalculationConfig(string calculationId, string serialNo)
        {
            try
            {
                // Both calculationId and serialNo are forwarded; either binds as null if the query
                // omits it.
                ExportImportProjectInfo<BatteryCalculatorInputConfig> calcconfig = batteryCalculatorService.GetCalculatonConfig(calculationId, serialNo);

                return Ok(calcconfig);
            }
            catch (ArgumentException argExcep)
            {
                CommonLogger.Error("Argument Exception : " + argExcep.StackTrace);
                return BadRequest(argExcep.Message);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal("Exception Occured While Importing from XML - " + ex.StackTrace);
                return StatusCode(500);
            }
        }

        /// <summary>       
        /// Gets the Battery Details for the Project Dashboard.
        /// </summary>
        /// <param name="brandId">BrandId is the foreign key for the Panel type.</param>
        /// <param name="panelVariantId">PanelVariantId it is the ID of the Panel .</param>
        /// <returns>It returns the Battery Data for particular Panel Variant.</returns>
        [HttpGet("batterydetails")]
        public IActionResult GetBatteryDetails(int brandId, int panelVariantId)
        {
            try
            {
                // A missing brandId or panelVariantId reaches the service as 0.
                string batteryDetails = batteryCalculatorService.GetBatteryDetails(brandId, panelVariantId);

                return Ok(batteryDetails);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal($"Exception while retrieving battery details: {ex}");
                return StatusCode(500);
            }
        }

        /// <summary>       
        /// Delete the particular Battery Calculation from the saved Battery Calculations.
        /// </summary>
        /// <param name="calculationid">calculationid is the Id for getting the Battery Calculation list.</param>
        /// <param name="serialno">serialno is the serial number.</param>
        /// <returns> Returns Ok or Exception occured during while process</returns>
        [HttpDelete("deletecalculation")]
        public IActionResult DeleteCalculationBatteryCalculator(string calculationid, string serialno)
        {
            try
            {
                // 200 only means the call threw nothing; the response does not say whether a
                // matching calculation existed.
                batteryCalculatorService.DeleteCalculationBatteryCalculator(calculationid, serialno);
                return Ok();
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal("Exception while deleting calculation through serial number - " + ex.StackTrace);
                return StatusCode(500);
            }
        }

        /// <summary>       
        /// Getting the Cable Types that is used in calculation of Loop Limits
        /// </summary>
        /// <returns>It returns Cable types </returns>
        [HttpGet("cabletypes")]
        public IActionResult GetCableTypes()
        {
            try
            {
                // The cable types listed here are the ones CalculateLoopLimits works with.
                var cableDetails = batteryCalculatorService.GetCableTypes();
                return Ok(cableDetails);
            }
            catch (Exception ex)
            {
                // Only the message is logged here, not the stack trace.
                CommonLogger.Fatal($"Exception while fetching  cable types :" + ex.Message);
                return StatusCode(500);
            }
        }

        /// <summary>       
        /// Calculates the loop Limits for the panel Selected 
        /// </summary>
        /// <param name="loopInputConfig">loopInputConfig is the loop calculator input configuration.</param>
        /// <param name="language">language is the language of the result.</param>
        [HttpPost("calculateLooplimits")]
        public IActionResult CalculateLoopLimits([FromBody] LoopCalculatorViewModel loopInputConfig, string language)
        {
            try
            {
                // The culture is switched only when a language is given, before the calculation,
                // so result text is localized.
                if(language!= null)
                {
                    CultureInfo.CurrentUICulture = new CultureInfo(language);
                }
                // An unknown culture name throws inside this try, so it ends as 500 like any
                // calculation failure.
                var loopCalculationResult = batteryCalculatorService.CalculateLoopLimits(loopInputConfig);
                return Ok(loopCalculationResult);
            }
            catch (Exception)
            {
                CommonLogger.Fatal($"Exception while calculating  loop limits");
                return StatusCode(500);
            }
        }

        /// <summary>       
        /// Gets the Device family list 
        /// </summary>
        /// <returns>Device Family list</returns>
        [HttpGet("deviceFamily")]
        public IActionResult GetDeviceFamilyTypes()
        {
            try
            {
                // The result is returned as the service gives it, with no filtering by brand.
                var result = batteryCalculatorService.GetDeviceFamily();
                return Ok(result);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal($"Exception while fetching  device families for Notifier :" + ex.Message);
                return StatusCode(500);
            }
        }

        /// <summary>       
        /// Gets Loop Protocol list 
        /// </summary>
        /// <returns>Loop Protocol list</returns>
        [HttpGet("loopProtocols")]
        public IActionResult GetLoopProtocols()
        {
            try
            {
                var response = batteryCalculatorService.GetLoopProtocols();
                return Ok(response);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal($"Exception while fetching Loop-Protocols for Notifier :" + ex.Message);
                return StatusCode(500);
            }
        }

        /// <summary>       
        /// Gets the Attached Modules list Based On Panel and Device Family
        /// </summary>
        /// <param name="brandId"> Brand Id such as Schrack, Notifier etc.</param>
        /// <param name="panelVariantId"> Panel Variant Id </param>
        /// <param name="protocol"> Protocol based on the Device family.</param>
        /// <param name="deviceFamily"> Device Family such as Galaxy, Apollo </param>

        [HttpGet("getauxiliarydevices")]
        public IActionResult GetAuxiliaryDevices(int brandId, int panelVariantId, string protocol = null, string deviceFamily = null)
        {
            try
            {
                // Same parameters as GetModulesAndDevices: omitted protocol and deviceFamily
                // arrive as null, and omitted ids arrive as 0.
                string devicesList = batteryCalculatorService.GetAuxiliaryDevices(brandId, panelVariantId, protocol, deviceFamily);
                return Ok(devicesList);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal("Exception while retrieving the Modules and Devices: " + ex.StackTrace);
                return StatusCode(500);
            }
        }
    }
}
