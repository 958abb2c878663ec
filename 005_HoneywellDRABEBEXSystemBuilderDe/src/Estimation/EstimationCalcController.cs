/*
 * Exposes the estimation calculator over HTTP. It serves the device options for a brand, runs a
 * calculation or a printable report on a posted EstimationDataViewModel, and saves, imports,
 * lists, loads and deletes stored calculations. Every action forwards its input to
 * IEstimationCalculatorService and returns the result as a 200 body, so the controller adds only
 * validation and error mapping. Where an action checks ModelState, invalid input gives a 400 with
 * the errors before the service runs. A caught ArgumentException becomes a 400 with its message,
 * and anything else a bare 500. The whole class is excluded from code coverage.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.Estimation;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.EstimationTool;
using System.Linq;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.WebAPI.Controllers.Estimation
{
#pragma warning disable CS1591

    /// <summary>
    /// Entry point for all Estimation calculator's related API call
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Route("api/v{version:apiVersion}/estimationcalculation")]
    public class EstimationCalcController : AbstractController
    {
        #region Private Variable

        /// <summary>
        /// The only dependency besides the logger. It is readonly and assigned once in the
        /// constructor.
        /// </summary>
        private readonly IEstimationCalculatorService estimationCalculatorService;
        #endregion Private Variable

        #region Constructor

        /// <summary>
        /// The logger goes to the base constructor, and EntityName is set before the Debug call so
        /// that the creation message names this controller.
        /// </summary>
        public EstimationCalcController(ILogger logger, IEstimationCalculatorService estimationCalculatorService) : base(logger)
        {
            this.EntityName = nameof(EstimationCalcController);
            this.estimationCalculatorService = estimationCalculatorService;
            this.CommonLogger.Debug(EntityName + " is created");
        }

        #endregion Constructor

        #region API Method

        /// <summary>
        /// Save estimation calculation
        /// </summary>
        /// <returns>success or failure calculation</returns>
        [HttpPost("savecalculationconfig")]
        public IActionResult SaveCalculationConfig([FromBody] ExportImportProjectInfo<EstimationDataViewModel> config)
        {
            // ModelState covers binding and validation of the wrapped EstimationDataViewModel.
            // When it is invalid, the 400 body carries the validation errors and nothing is saved.
            if (!ModelState.IsValid)
            {
                CommonLogger.Error($"Received invalid config data: {config}");
                return BadRequest(ModelState);
            }
            try
            {
                // Unlike the DBLoss save, the wrapper here holds a single estimation configuration
                // rather than a list. The service's string result is sent back unchanged.
                string result = estimationCalculatorService.SaveCalculationConfig(config);
                return Ok(result);
            }
            catch (ArgumentException ex)
            {
                CommonLogger.Error($"Exception Occured While exporting - {ex.StackTrace}");
                return BadRequest(ex.Message);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal($"Exception Occured While exporting to XML - {ex.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        /// <summary>
        /// Gets saved estimation calculation
        /// </summary>
        [HttpGet("getcalculationconfig")]
        public IActionResult GetCalculationConfig(string CalculationID, string serialNo)
        {
            try
            {
                // Both identifiers bind from request values, and a missing one arrives as null and
                // is passed through. Argument checks are left to the service and surface here as a
                // 400 with its message.
                var result = estimationCalculatorService.GetCalculationConfig(CalculationID, serialNo);
                return Ok(result);
            }
            catch(ArgumentException ex)
            {
                CommonLogger.Error($"Exception Occured While Importing - {ex.StackTrace}");
                return BadRequest(ex.Message);
            }
            catch (Exception exception)
            {
                CommonLogger.Fatal($"Exception Occured While Importing from XML - {exception.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        /// <summary>
        ///get Estimation calculator saved configuration list
        /// </summary>
        /// <returns>Estimation calculation list</returns>
        [HttpGet("getsavedcalculationslist")]
        public IActionResult GetEstimationCalculations(string projectId)
        {
            try
            {
                // projectId is forwarded without checks. There is no separate ArgumentException
                // handler, so every failure becomes a 500.
                var calculationList = estimationCalculatorService.GetEstimationCalculationList(projectId);
                return Ok(calculationList);
            }
            catch (Exception exception)
            {
                CommonLogger.Fatal($"Exception Occured while fetching the project data - {exception.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        

        /// <summary>
        /// Import the estimation configuration
        /// </summary>

        [HttpPost("importestimationinputconfig")]
        public IActionResult ImportDBLossCalculatorInputConfig(
            [FromBody] EstimationCalculatorDBConfig config)
        {
            // The method name matches the DBLoss import, but the body here is an
            // EstimationCalculatorDBConfig. An invalid binding returns its errors as a 400.
            if (!ModelState.IsValid)
            {
                CommonLogger.Error($"Received invalid config data: {config}");
                return BadRequest(ModelState);
            }

            try
            {
                // The call goes to the estimation service's method of the same name, and its
                // string result is returned as the 200 body.
                string result = estimationCalculatorService.ImportDBLossCalculatorInputConfig(config);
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
        /// Get Estimation calculator devices from database
        /// </summary>
        [HttpGet("estimationdevices")]

        public IActionResult GetEstimationDeviceOptions(int brandId)
        {
            try
            {
                // If brandId is absent it binds as 0 and that value is passed on unchanged, so the
                // brand filtering is up to the service.
                var devices = this.estimationCalculatorService.GetEstimationDeviceOptions(brandId);
                return Ok(devices);
            }
            catch (Exception e)
            {
                CommonLogger.Fatal($"Exception while retrieving available estimation devices: {e.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }


        /// <summary>
        /// Estimation calculation method
        /// </summary>
        [HttpPost("calculate")]
        public IActionResult CalculateConsumtions([FromBody] EstimationDataViewModel config)
        {
            if (!ModelState.IsValid)
            {
                CommonLogger.Error($"Received invalid config data: {config}");
                return BadRequest(ModelState);
            }

            try
            {
                // The result is whatever type the service returns for ExecuteCalculations, and it
                // is serialized as the 200 body without inspection.
                var result = estimationCalculatorService.ExecuteCalculations(config);
                return Ok(result);
            }
            catch (ArgumentException ex)
            {
                // Argument errors are logged at Fatal level here, the same as unexpected failures,
                // but the client still receives a 400 with the exception message.
                CommonLogger.Fatal($"Exception Occured While performing Calculation - {ex.StackTrace}");
                return BadRequest(ex.Message);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal($"Exception Occured While performing Calculation - {ex.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        /// <summary>
        /// Get report from the configurations
        /// </summary>
        /// <param name="config">Estimation Calculation config details</param>
        /// <returns>returns report</returns>
        [HttpPost("report")]
        public IActionResult GetPrintableReport([FromBody] EstimationDataViewModel config)
        {
            try
            {
                // The posted configuration goes straight to the service. Every exception, argument
                // errors included, ends as a 500 and is logged at Error level.
                var report = this.estimationCalculatorService.GetReportForConfiguration(config);
                return Ok(report);
            }
            catch (Exception ex)
            {
                CommonLogger.Error($"Exception while creating calculation report: {ex.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        #region Delete calculation

        /// <summary>
        /// Delete Estimation Calculation configuration data through serial number in the table
        /// </summary>
        [HttpDelete("deletecalculation")]
        public IActionResult DeleteCalculationEstimationCalculator(string calculationid, string serialno)
        {
            try
            {
                // Both identifiers are forwarded as strings, or as null if omitted. Success is an
                // empty 200 and any failure a 500.
                this.estimationCalculatorService.DeleteCalculationEstimationCalculator(calculationid, serialno);
                return Ok();
            }
            catch (Exception e)
            {
                CommonLogger.Fatal($"Exception while deleting calculation through serial number - {e.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        #endregion

        #endregion API Method
    }

#pragma warning restore CS1591
}
