/*
 * Serves the voltage drop calculator on a versioned HTTP route. It runs consumption calculations,
 * saves, imports, lists and fetches calculation configurations, builds printable reports, looks up
 * device settings and power supply details, imports and saves HotFire projects, and deletes
 * calculations. Every action forwards its bound input to the single injected
 * IVoltageDropCalculatorService and returns the service result as the response body. Most
 * body-bound actions check ModelState first and answer 400 with its errors. Elsewhere,
 * ArgumentException maps to 400 with its message, InvalidDataException to 400, and any other
 * exception to 500. The two HotFire actions build their own response bodies instead.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.WebAPI.Controllers.VoltageCalc
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDrop;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VoltageDropCalculator;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDrop;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDrop.HotFireExport;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VoltageDropCalc;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;

    /// <summary>
    /// Voltage Drop Calculator class
    /// </summary>
    [Route("api/v{version:apiVersion}/voltagedropcalculation")]
    public class VoltageDropCalcController : AbstractController
    {
        /// <summary>
        /// Every action delegates to this single service; it is readonly, so it is fixed at
        /// construction.
        /// </summary>
        private readonly IVoltageDropCalculatorService voltageCalculatorService;

        /// <summary>
        /// Initializes a new instance of the <see cref="VoltageDropCalcController" /> class.
        /// </summary>
        /// <param name="logger">Get the Logger details</param>
        /// <param name="voltageCalculatorService">Get VoltageCalculatorService details</param>
        public VoltageDropCalcController(ILogger logger, IVoltageDropCalculatorService voltageCalculatorService)
        : base(logger)
        {
            // EntityName serves as the prefix of the creation debug message logged next.
            this.EntityName = "VoltageCalcController";
            this.voltageCalculatorService = voltageCalculatorService;
            this.CommonLogger.Debug(this.EntityName + " is created");
        }

        /// <summary>
        /// Calculate the Consumption
        /// </summary>
        /// <param name="config">Consumption configuration</param>
        /// <returns>Consumption calculation values</returns>
        [HttpPost("calculate")]
        public IActionResult CalculateConsumtions([FromBody]CircuitAndDeviceViewModel config )
        {
            var sourceMethodName = "CalculateConsumtions";

            // If binding or validation of the posted CircuitAndDeviceViewModel fails, the
            // calculation is skipped and the client receives 400 with the ModelState errors.
            if (!ModelState.IsValid)
            {
                this.CommonLogger.Error($"Received invalid config data: {config}", sourceMethodName);
                return this.BadRequest(this.ModelState);
            }

            try
            {
                // The service performs the calculation, and its response is returned unchanged as
                // the 200 body.
                var calculationResponse = this.voltageCalculatorService.ExecuteCalculations(config);
                return this.Ok(calculationResponse);
            }
            catch (ArgumentException ex)
            {
                this.CommonLogger.Error("Received invalid config data: " + ex.StackTrace, sourceMethodName);
                // An ArgumentException counts as bad input: its message becomes the 400 body,
                // while only the stack trace goes to the log.
                return this.BadRequest(ex.Message);
            }
            catch (Exception ex)
            {
                this.CommonLogger.Fatal("Exception Occured While performing Calculation - " + ex.StackTrace, sourceMethodName);
                return this.StatusCode(500);
            }
        }

        /// <summary>
        /// Save input configurations
        /// </summary>
        /// <param name="config"> Device config </param>
        /// <returns> String</returns>
        [HttpPost("savevoltagedropinputconfig")]
        public IActionResult SaveVoltageDropInputConfig([FromBody] ExportImportProjectInfo<List<CircuitAndDeviceViewModel>> config)
        {
            var sourceMethodName = "SaveVoltageDropInputConfig";
            if (!ModelState.IsValid)
            {
                this.CommonLogger.Error($"Received invalid config data: {config}", sourceMethodName);
                return this.BadRequest(this.ModelState);
            }

            try
            {
                // The whole wrapper, including its list of circuit and device view models, is
                // handed to the service, and its response is returned here.
                var response = this.voltageCalculatorService.SaveVoltageDropInputConfig(config);
                return this.Ok(response);
            }
            catch (ArgumentException ex)
            {
                this.CommonLogger.Error("Error occured while saving the data: " + ex.StackTrace, sourceMethodName);
                return this.BadRequest(ex.Message);
            }
            catch (InvalidDataException ex)
            {
                // InvalidDataException also yields 400, but with no body, unlike the
                // ArgumentException case above. It derives from SystemException, not
                // ArgumentException, so the two clauses do not overlap; both must precede the
                // general Exception clause.
                this.CommonLogger.Fatal("Exception Occured while exporting the project - " + ex.StackTrace, sourceMethodName);
                return this.StatusCode(400);
            }
            catch (Exception ex)
            {
                this.CommonLogger.Fatal("Exception Occured While performing Calculation - " + ex.StackTrace, sourceMethodName);
                // Any other failure is logged as fatal and reported as a bare 500.
                return this.StatusCode(500);
            }
        }

        /// <summary>
        /// Save the voltage drop calculation from the old application
        /// </summary>
        /// <param name="config">Get the configuration details</param>
        /// <returns>Returns the status of performing the request</returns>
        [HttpPost("saveoldvoltagedropprojects")]
        [ExcludeFromCodeCoverage]
        public IActionResult SaveOldVoltageDropProjects([FromBody] ExportImportProjectInfo<List<VoltageDropCalculationConfig>> config)
        {
            // Follows the same flow as SaveVoltageDropInputConfig, but for a list of
            // VoltageDropCalculationConfig entries. The ExcludeFromCodeCoverage attribute makes
            // coverage tools skip this method.
            var sourceMethodName = "SaveOldVoltageDropProjects";
            if (!ModelState.IsValid)
            {
                this.CommonLogger.Error($"Received invalid config data: {config}", sourceMethodName);
                return this.BadRequest(this.ModelState);
            }

            try
            {
                var response = this.voltageCalculatorService.SaveOldVoltageDropProject(config);
                return this.Ok(response);
            }
            catch (ArgumentException ex)
            {
                this.CommonLogger.Error("Error occured while saving the data: " + ex.StackTrace, sourceMethodName);
                return this.BadRequest(ex.Message);
            }
            catch (InvalidDataException ex)
            {
                this.CommonLogger.Fatal("Exception Occured while exporting the project - " + ex.StackTrace, sourceMethodName);
                return this.StatusCode(400);
            }
            catch (Exception ex)
            {
                this.CommonLogger.Fatal("Exception Occured While performing Calculation - " + ex.StackTrace, sourceMethodName);
                return this.StatusCode(500);
            }
        }
        /// <summary>
        /// Import The exported XML
        /// </summary>
        /// <param name="config">Get the Configuration</param>
        /// <returns>String</returns>
        [HttpPost("importvoltagedropinputconfig")]
        public IActionResult ImportVoltageDropInputConfig([FromBody] VoltageDropCalculatorDBConfig config)
        {
            var sourceMethodName = "ImportVoltageDropInputConfig";
            if (!ModelState.IsValid)
            {
                this.CommonLogger.Error($"Received invalid config data: {config}", sourceMethodName);
                return this.BadRequest(this.ModelState);
            }

            try
            {
                // The posted VoltageDropCalculatorDBConfig goes to the service unchanged. Errors
                // split the same way as in the save actions: 400 with the message, bare 400, or
                // 500.
                var response = this.voltageCalculatorService.ImportVoltageDropInputConfig(config);
                return this.Ok(response);
            }
            catch (ArgumentException ex)
            {
                this.CommonLogger.Error("Error occured while saving the data: " + ex.StackTrace, sourceMethodName);
                return this.BadRequest(ex.Message);
            }

            catch (InvalidDataException ex)
            {
                this.CommonLogger.Fatal("Exception Occured while exporting the project - " + ex.StackTrace, sourceMethodName);
                return this.StatusCode(400);
            }
            catch (Exception ex)
            {
                this.CommonLogger.Fatal("Exception Occured While performing Calculation - " + ex.StackTrace, sourceMethodName);
                return this.StatusCode(500);
            }
        }

        /// <summary>
        /// Get A saved Calcultions List
        /// </summary>
        /// <param name="projectId"> Project Id</param>
        /// <returns>saved calculation list</returns>
        [HttpGet("getsavedcalculationslist")]
        public IActionResult GetVoltageDropCalculationsList(string projectId)
        {
            var sourceMethodName = "GetVoltageDropCalculationsList";

            try
            {
                // projectId is read from the query string and passed on without checks. Every
                // failure, argument errors included, ends as 500 here.
                var getResult = this.voltageCalculatorService.GetVoltageDropCalculationsList(projectId);
                return this.Ok(getResult);
            }
            catch (Exception ex)
            {
                // Unlike the other catch-all handlers in this controller, this one logs at Error
                // level rather than Fatal.
                this.CommonLogger.Error("Received invalid config data: " + ex.StackTrace, sourceMethodName);
                return this.StatusCode(500);
            }
        }

        /// <summary>
        /// Generate Printable PDF
        /// </summary>
        /// <param name="configs">Consumption configurations</param>
        /// <returns>Consumption calculation values</returns>
        [HttpPost("report")]
        public IActionResult GetPrintableReport([FromBody] List<CircuitAndDeviceViewModel> configs)
        {
            var sourceMethodName = "GetPrintableReport";

            if (!ModelState.IsValid)
            {
                this.CommonLogger.Error($"Received invalid config data: {configs}", sourceMethodName);
                return this.BadRequest(this.ModelState);
            }

            try
            {
                // The list is passed whole to the service, and the report response is returned as
                // the 200 body. An empty list passes the ModelState check and still reaches the
                // service.
                var reportResponse = this.voltageCalculatorService.GetReportResponse(configs);
                return this.Ok(reportResponse);
            }
            catch (ArgumentException ex)
            {
                this.CommonLogger.Error("Exception while creating calculation report: " + ex.StackTrace, sourceMethodName);
                return this.BadRequest(ex.Message);
            }
            catch (Exception ex)
            {
                this.CommonLogger.Fatal("Exception while creating calculation report: " + ex.StackTrace, sourceMethodName);
                return this.StatusCode(500);
            }
        }

        /// <summary>
        /// Device Setting values
        /// </summary>
        /// <returns>Device Setting</returns>
        [HttpGet("getDeviceSetting")]
        public IActionResult GetDeviceSetting()
        {
            var sourceMethodName = "GetDeviceSetting";

            try
            {
                // Takes no input; the device settings come entirely from the service.
                var result = this.voltageCalculatorService.GetDeviceSetting();

                return this.Ok(result);
            }
            catch (Exception ex)
            {
                this.CommonLogger.Fatal("Exception while retrieving the brands: " + ex.StackTrace, sourceMethodName);
                return this.StatusCode(500);
            }
        }

        /// <summary>
        /// Device Setting Current Values
        /// </summary>
        /// <returns>Device Setting Values</returns>
        [HttpGet("getDeviceSettingCurrent")]
        public IActionResult GetDeviceSettingCurrent(string deviceType, string tone, string volume, string candela, string pattern, string deviceCurrent = null)
        {
            var sourceMethodName = "GetDeviceSettingCurrent";

            try
            {
                // All six values come from the query string and are passed on in the same order.
                // deviceCurrent is optional and reaches the service as null when the query omits
                // it.
                var result = this.voltageCalculatorService.GetDeviceSettingCurrent(deviceType, tone, volume, candela, pattern, deviceCurrent);

                return this.Ok(result);
            }
            catch (Exception ex)
            {
                this.CommonLogger.Fatal("Exception while retrieving the brands: " + ex.StackTrace, sourceMethodName);
                return this.StatusCode(500);
            }
        }

        /// <summary>
        /// Get Power Supply Details
        /// </summary>
        /// <param name="brandId">brand Id</param>
        /// <returns>Power supply details</returns>
        [HttpGet("powersupplydetails")]
        public IActionResult GetPowerSupplyDetails(int brandId)
        {
            var sourceMethodName = "GetPowerSupplyDetails";
            try
            {
                // brandId binds from the query. Because ModelState is not checked here, a missing
                // or non-numeric value reaches the service as 0.
                var powerDetails = this.voltageCalculatorService.GetPowerSupplyDetails(brandId);
                return this.Ok(powerDetails);
            }
            catch (Exception ex)
            {
                this.CommonLogger.Fatal("Exception while retrieving available power supply details, powersupplydetails: " + ex.StackTrace, sourceMethodName);
                return this.StatusCode(500);
            }
        }

        /// <summary>
        /// Get Configuration based on Calculation id
        /// </summary>
        /// <param name="calculationId">Calculation id</param>
        /// <returns>Returns the calculation Config</returns>
        [HttpGet("getcalculationconfig")]
        public IActionResult GetVoltageDropInputConfig(string calculationId)
        {
            var sourceMethodName = "GetVoltageDropInputConfig";

            try
            {
                // Exceptions map as in the save actions: ArgumentException gives 400 with its
                // message, InvalidDataException a bare 400, and anything else 500.
                var getResult = this.voltageCalculatorService.GetVoltageDropInputConfig(calculationId);
                return this.Ok(getResult);
            }
            catch (ArgumentException ex)
            {
                this.CommonLogger.Error("Exception while creating calculation report: " + ex.StackTrace, sourceMethodName);
                return this.BadRequest(ex.Message);
            }
            catch (InvalidDataException ex)
            {
                this.CommonLogger.Fatal("Exception Occured while importing the project - " + ex.StackTrace, sourceMethodName);
                return this.StatusCode(400);
            }
            catch (Exception ex)
            {
                this.CommonLogger.Fatal("Exception Occured While Importing from XML - " + ex.StackTrace, sourceMethodName);
                return this.StatusCode(500);
            }
        }

        /// <summary>
        /// Accepts an uploaded file plus a projectId and hands both to the service. Unlike the
        /// other actions, it wraps every outcome in an ApiResponse envelope whose StatusCode
        /// matches the HTTP status.
        /// </summary>
        [HttpPost("ImportHotFire")]
        public IActionResult ImportHotFireProject(IFormFile formFile, string projectId)
        {
            var sourceMethodName = "ImportHotFireProject";
            // The envelope is created before the call, so the success path and both error paths
            // fill in the same object.
            ApiResponse projectImportExportResult = new ApiResponse();

            try
            {
                var importProject = this.voltageCalculatorService.ImportHotFireProject(formFile, projectId);
                // On success, the service result becomes Data, with a fixed display message and
                // IsSuccess set to true.
                projectImportExportResult.DisplayMessage = "Import File Succesfully Completed, the new project has been created";
                projectImportExportResult.IsSuccess = true;
                projectImportExportResult.Data = importProject;
                projectImportExportResult.StatusCode = 200;

                return this.Ok(projectImportExportResult);
            }
            catch (InvalidDataException ex)
            {
                this.CommonLogger.Fatal("Exception while Importing HotFire Project - " + ex.StackTrace, sourceMethodName);
                // An InvalidDataException from the import yields 400 with the envelope, and
                // ErrorMessage carries the exception message.
                projectImportExportResult.StatusCode = 400;
                projectImportExportResult.IsSuccess = false;
                projectImportExportResult.ErrorMessage = ex.Message;
                return this.BadRequest(projectImportExportResult);
            }
            catch (Exception ex)
            {
                this.CommonLogger.Fatal("Internal Server Error Occured while Importing thr HotFire Project - " + ex.StackTrace, sourceMethodName);
                projectImportExportResult.StatusCode = 500;
                projectImportExportResult.IsSuccess = false;
                projectImportExportResult.ErrorMessage = ex.Message;
                // Any other failure also returns the envelope, with status 500 and the exception
                // message, rather than an empty 500 body.
                return this.StatusCode(500, projectImportExportResult);
            }
        }

        /// <summary>
        /// Saves a list of HotFire power sources under a projectId taken from the query. A null or
        /// empty list is refused before the service is called.
        /// </summary>
        [HttpPost("saveHotFireProject")]
        public IActionResult SaveHotFireProject(string projectId, [FromBody] List<HotFirePowerSource> powerSourceList)
        {
            var sourceMethodName = "SaveHotFireProject";
            // The null check comes first, so Count is never read on a null list; both a missing
            // body and "[]" fall through to the 400 branch.
            if (powerSourceList != null && powerSourceList.Count > 0)
            {
                try
                {
                    var response = this.voltageCalculatorService.SaveHotFireProject(projectId, powerSourceList);
                    return this.Ok(response);
                }
                catch (Exception ex)
                {
                    // The exception message is returned as the 500 body, and this handler writes
                    // nothing to CommonLogger.
                    return this.StatusCode(500, ex.Message);
                }
            }
            else
            {
                return this.StatusCode(400, "project content cannot be empty");
            }
        }

        /// <summary>
        /// Deletes one saved calculation identified by calculationid and serialno from the query.
        /// Since the service returns nothing, success is an empty 200.
        /// </summary>
        [HttpDelete("deletecalculation")]
        public IActionResult DeleteCalculationVoltageDropCalculator(string calculationid, string serialno)
        {
            try
            {
                this.voltageCalculatorService.DeleteCalculationVoltageDropCalculator(calculationid, serialno);
                return this.Ok();
            }
            catch (Exception ex)
            {
                // The method name is passed as a literal because this action has no
                // sourceMethodName local.
                this.CommonLogger.Fatal($"Exception while deleting calculation through serial number - " + ex.StackTrace, "DeleteCalculationVoltageDropCalculator");
                return this.StatusCode(500);
            }
        }
    }

}
