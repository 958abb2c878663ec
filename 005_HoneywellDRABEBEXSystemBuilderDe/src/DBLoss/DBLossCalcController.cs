/*
 * Exposes the DBLoss calculator over HTTP under a versioned route. It serves reference lists
 * (amplifiers per brand, device settings and device dB ratings), runs a calculation or a report on
 * posted amplifier-and-device configurations, and saves, imports, lists, loads and deletes stored
 * calculations. Each action passes its input to the injected IDBLossCalculatorService, which does
 * all the calculation and storage work, and returns the result as a 200 body. Actions that take a
 * body first answer an invalid ModelState with 400. Where an action catches ArgumentException it
 * becomes a 400 carrying the message, and every other exception becomes a bare 500.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.DBLoss;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.DBLoss;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.WebAPI.Controllers.DBLoss
{
#pragma warning disable CS1591

    /// <summary>
    /// Entry point for all DBLoss calculator's related API call
    /// </summary>
    [Route("api/v{version:apiVersion}/dblosscalculation")]
    public class DBLossCalcController : AbstractController
    {
        #region Private Variable

        /// <summary>
        /// Does every calculation and persistence step for this controller. It is readonly, so it
        /// is set once in the constructor and never replaced.
        /// </summary>
        private readonly IDBLossCalculatorService dbLossCalculatorService;
        #endregion Private Variable

        #region Constructor

        /// <summary>
        /// The logger is handed to the base constructor, and the calculator service is the only
        /// other dependency.
        /// </summary>
        public DBLossCalcController(ILogger logger, IDBLossCalculatorService dbLossCalculatorService) : base(logger)
        {
            // EntityName is assigned before the Debug call below so that the creation message
            // carries this controller's name.
            this.EntityName = nameof(DBLossCalcController);
            this.dbLossCalculatorService = dbLossCalculatorService;
            this.CommonLogger.Debug(EntityName + " is created");
        }

        #endregion Constructor

        #region API Method

        /// <summary>
        ///get DBLoss calculator amplifier list
        /// </summary>
        /// <returns>amplifier list</returns>
        [HttpGet("getamplifiers")]
        public IActionResult GetAmplifiers(int brandId)
        {
            // brandId binds from request values such as the query string. If it is absent it binds
            // as 0 and is passed on unchanged, so any filtering by brand is left to the service.
            try
            {
                var amplifiers = dbLossCalculatorService.GetAmplifiers(brandId);
                return Ok(amplifiers);
            }
            catch (Exception ex)
            {
                // Every failure here, argument errors included, becomes a 500 with no body. Only
                // the stack trace is logged, at Fatal level, so the exception message does not
                // appear in this entry.
                CommonLogger.Fatal($"Exception while creating calculation report: {ex.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        /// <summary>
        ///get dB Loss device setting list
        /// </summary>
        /// <returns>device setting list</returns>
        [HttpGet("getdevices")]
        public IActionResult GetDevices()
        {
            try
            {
                // The action takes no input, so every caller gets the same device setting list as
                // far as this action is concerned.
                var deviceSetting = this.dbLossCalculatorService.GetDeviceSetting();
                return Ok(deviceSetting);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal($"Exception while creating calculation report: {ex.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        /// <summary>
        /// Executes the Calculation
        /// </summary>
        [HttpPost("calculate")]
        public IActionResult CalculateDBLoss([FromBody] AmplifierAndDeviceViewModel config)
        {
            // ModelState reflects binding and validation of the posted body. When it is invalid,
            // the validation errors themselves form the 400 body and the service is never called.
            if (!ModelState.IsValid)
            {
                // config is formatted with ToString, so what reaches the log depends on whether
                // the view model overrides it. A null reference interpolates as an empty string.
                CommonLogger.Error($"Received invalid config data: {config}");
                return BadRequest(ModelState);
            }

            try
            {
                // The service receives the whole amplifier-and-device configuration and returns a
                // CalculationResponseViewModel, which is serialized as the 200 body.
                CalculationResponseViewModel result = dbLossCalculatorService.ExecuteCalculations(config);
                return Ok(result);
            }
            catch (ArgumentException ex)
            {
                // ArgumentException must be caught before the general Exception handler. C#
                // rejects a catch that follows a broader one for the same type, so swapping the
                // two would not compile.
                CommonLogger.Error($"Exception in calculate: {ex.StackTrace}");
                // The exception message is sent to the client as the 400 body, so argument checks
                // in the service also serve as the error text the caller sees.
                return BadRequest(ex.Message);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal($"Exception Occured While performing Calculation - {ex.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        /// <summary>
        ///get DBLoss calculator input saved configuration
        /// </summary>
        /// <returns>calculation input configuration</returns>
        [HttpGet("getdblossinputconfig")]
        public IActionResult GetDBLossCalculatorInputConfig(string calculationId)
        {
            try
            {
                // calculationId is passed on as received, and it is null when the query omits it.
                // An ArgumentException from the service turns into a 400 with its message.
                var calculationConfig = dbLossCalculatorService.GetDBLossCalculatorInputConfig(calculationId);
                return Ok(calculationConfig);
            }
            catch (ArgumentException ex)
            {
                CommonLogger.Error($"Exception in calculate: {ex.StackTrace}");
                return BadRequest(ex.Message);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal($"Exception Occured While Importing - {ex.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        /// <summary>
        ///Save DBloss calculation
        /// </summary>
        /// <returns>success or failure calculation</returns>
        [HttpPost("savedblossinputconfig")]
        public IActionResult SaveDBLossCalculatorInputConfig([FromBody] ExportImportProjectInfo<List<AmplifierAndDeviceViewModel>> config)
        {
            // The body wraps a list of amplifier-and-device configurations in
            // ExportImportProjectInfo, so one request carries several configurations at once.
            if (!ModelState.IsValid)
            {
                CommonLogger.Error($"Received invalid config data: {config}");
                return BadRequest(ModelState);
            }

            try
            {
                // The service's string result is returned unchanged as the 200 body, and its
                // meaning is defined by the service.
                string result = dbLossCalculatorService.SaveDBLossCalculatorInputConfig(config);
                return Ok(result);
            }
            catch (ArgumentException ex)
            {
                CommonLogger.Error($"Exception in calculate: {ex.StackTrace}");
                return BadRequest(ex.Message);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal($"Exception Occured While performing save operation - {ex.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        /// <summary>
        ///Save old Dbloss calculation
        /// </summary>
        /// <returns>success or failure calculation</returns>
        [HttpPost("saveolddblossProjects")]
        [ExcludeFromCodeCoverage]
        public IActionResult SaveOldDBLossProjects([FromBody] ExportImportProjectInfo<List<dBLossCalculationConfig>> config)
        {
            // This follows the same flow as SaveDBLossCalculatorInputConfig. The difference is
            // that the list holds dBLossCalculationConfig entities instead of view models and goes
            // to SaveOldDBLossProjects. The action is excluded from code coverage.
            if (!ModelState.IsValid)
            {
                CommonLogger.Error($"Received invalid config data: {config}");
                return BadRequest(ModelState);
            }

            try
            {
                string result = dbLossCalculatorService.SaveOldDBLossProjects(config);
                return Ok(result);
            }
            catch (ArgumentException ex)
            {
                CommonLogger.Error($"Exception in calculate: {ex.StackTrace}");
                return BadRequest(ex.Message);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal($"Exception Occured While performing save operation - {ex.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        /// <summary>
        /// Import the dbloss configuration
        /// </summary>

        [HttpPost("importdblossinputconfig")]
        public IActionResult ImportDBLossCalculatorInputConfig(
            [FromBody] DBLossCalculatorDBConfig config)
        {
            // The body is a DBLossCalculatorDBConfig, which has a different shape from the save
            // payload. The service returns a string for it, and that string is passed back as is.
            if (!ModelState.IsValid)
            {
                CommonLogger.Error($"Received invalid config data: {config}");
                return BadRequest(ModelState);
            }

            try
            {
                string result = dbLossCalculatorService.ImportDBLossCalculatorInputConfig(config);
                return Ok(result);
            }
            catch (ArgumentException ex)
            {
                CommonLogger.Error($"Exception in calculate: {ex.StackTrace}");
                return BadRequest(ex.Message);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal($"Exception Occured While performing save operation - {ex.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        /// <returns>returns report</returns>
        [HttpPost("report")]
        public IActionResult GetPrintableReport([FromBody] List<AmplifierAndDeviceViewModel> configs)
        {
            // This action takes a bare list of configurations rather than the wrapped save
            // payload. Invalid binding still stops it with a 400 before any report is built.
            if (!ModelState.IsValid)
            {
                CommonLogger.Error($"Received invalid config data: {configs}");
                return BadRequest(ModelState);
            }

            try
            {
                // The service turns the configurations into a list of
                // dbLossCalcReportResponseViewModel, which is returned as the 200 body.
                List<dbLossCalcReportResponseViewModel> report =
                    dbLossCalculatorService.GetReportResponse(configs);

                return Ok(report);
            }
            catch (ArgumentException ex)
            {
                CommonLogger.Error($"Exception while performing calculate: {ex.StackTrace}");
                return BadRequest(ex.Message);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal($"Exception while creating calculation report: {ex.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        /// <summary>
        ///returns device dB rating
        /// </summary>
        /// <param name="devicedBRating">optional</param>
        [HttpGet("getdevicedbrating")]
        public IActionResult GetDeviceDBRating(string deviceType, string watts, string devicedBRating = null)
        {
            try
            {
                // devicedBRating is null when omitted from the query, and that null reaches the
                // service as is. deviceType and watts stay strings here, so any numeric handling
                // of watts happens in the service.
                var result = dbLossCalculatorService.GetDeviceDBRating(deviceType, watts, devicedBRating);
                return Ok(result);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal($"Exception while creating calculation report: {ex.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        /// <summary>
        ///get dBLoss calculator saved configuration list
        /// </summary>
        /// <returns>dBLoss calculation list</returns>
        [HttpGet("getsavedcalculationslist")]
        public IActionResult GetDBLossCalculationsList(string projectId)
        {
            try
            {
                // projectId is not checked here, so a missing query value reaches the service as
                // null. Every failure becomes a 500.
                var calculationList = dbLossCalculatorService.GetDBLossCalculationsList(projectId);
                return Ok(calculationList);
            }
            catch (Exception exception)
            {
                CommonLogger.Fatal($"Exception in getting project list: {exception.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        #region Delete calculation

        /// <summary>
        /// Delete DB-Loss Calculation configuration data through serial number in the table
        /// </summary>
        [HttpDelete("deletecalculation")]
        public IActionResult DeleteCalculationDbLossCalculator(string calculationid, string serialno)
        {
            try
            {
                // Both identifiers are forwarded as strings, or as null if omitted. The call's
                // result, if any, is not used, and success is an empty 200.
                this.dbLossCalculatorService.DeleteCalculationDbLossCalculator(calculationid, serialno);
                return Ok();
            }
            catch (Exception e)
            {
                // This action has no separate ArgumentException handler, so bad identifiers
                // reported by the service also end as a 500.
                CommonLogger.Fatal($"Exception while deleting calculation through serial number - {e.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        #endregion

        #endregion API Method
    }

#pragma warning restore CS1591
}
