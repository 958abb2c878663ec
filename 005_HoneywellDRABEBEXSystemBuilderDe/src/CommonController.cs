/*
 * Exposes common HTTP endpoints for brands, wire gauge master data, datasheet versions, tool
 * lists, unique serial numbers, calculation name checks, dashboard and project data, and deletion
 * of calculations and projects. Each action passes its query or body values to the injected
 * ICommonService and returns the result with 200. Any exception is logged at Fatal level and
 * answered with a bare 500, so unlike the admin endpoints no error text reaches the caller. Some
 * actions log the whole exception and others only its stack trace.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Enumerations;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.WebAPI.Controllers
{
    /// <summary>
    /// Same versioned route pattern as the admin controller, with common as the fixed segment.
    /// </summary>
    [Route("api/v{version:apiVersion}/common")]

    public class CommonController : AbstractController
    {
        private readonly ICommonService commonService;
        /// <summary>
        /// EntityName is assigned before the Debug call, which reads it.
        /// </summary>
        public CommonController(ILogger logger,ICommonService commonService) : base(logger)
        {
            EntityName = "CommonCalcController";
            this.commonService = commonService;
            CommonLogger.Debug($"{EntityName} is created");

        }

        #region API to get the Brands 


        #region Method to get the available brands
        /// <summary>>
        /// API method to collect available brands for the given calculator type
        /// </summary>
        /// <param name="CalculatorType">Type of calculator is supposed to be sent as input</param>
        /// <returns>Returns list of available brand for the calculator</returns>
        [HttpGet("getbrands")]
        public IActionResult GetBrands(string CalculatorType,List<string> FatBrandName)
        {
            try
            {
                var json = commonService.GetBrands(CalculatorType, FatBrandName);
                return Ok(json);
            }
            catch (Exception ex)
            {
                // The interpolated {ex} writes the exception's full ToString, message and stack
                // trace included, while the 500 response carries no body.
                CommonLogger.Fatal($"Exception while retrieving the brands: {ex}");

                return StatusCode(500);
            }

        }

        [HttpGet("getAllbrands")]
        public IActionResult GetAllBrands()
        {
            try
            {
                // Returns every brand with no filter, and errors are handled as in GetBrands.
                var json = commonService.GetAllBrands();
                return Ok(json);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal($"Exception while retrieving the brands: {ex}");

                return StatusCode(500);
            }
        }
        #endregion

        #endregion

        #region API to get master list of Gauge diameter and Area of cross section
        [HttpGet("masterdetails")]
        public IActionResult GetWireDetails()
        {
            try
            {
                // Takes no input and returns the service's master wire data as it comes.
                var json = commonService.GetWireDetails();
                return Ok(json);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal($"Exception while retrieving available voltage drop master json details, VDdetails: {ex}");

                return StatusCode(500);
            }
        }
        #endregion

        [HttpGet("getdatasheetversion")]
        public IActionResult GetCurrentDatasheetVersion(string brand, string dbtype)
        {
            try
            {
                // Brand and dbtype are both plain strings, so no enum check happens during
                // binding.
                var json = commonService.GetDatasheetVersion(brand, dbtype);
                return Ok(json);
            }
            catch (Exception ex)
            {

                CommonLogger.Fatal($"Exception while retrieving the datasheet version: {ex}");

                return StatusCode(500);
            }
        }
        [HttpGet("getdesigntoolslist")]
        public IActionResult GetDesignToolsList()
        {
            try
            {
                // The design and estimation tool lists come from two separate service calls with
                // the same error handling.
                var json = commonService.GetDesignToolsList();
                return Ok(json);

            }
            catch (Exception ex)
            {

                CommonLogger.Fatal($"Exception while retrieving the tools list {ex}");

                return StatusCode(500);
            }
        }

        [HttpGet("getestimationtoolslist")]
        public IActionResult GetEstimationToolsList()
        {
            try
            {
                var json = commonService.GetEstimationToolsList();
                return Ok(json);

            }
            catch (Exception ex)
            {

                CommonLogger.Fatal($"Exception while retrieving the tools list {ex}");

                return StatusCode(500);
            }
        }


        [HttpPost("getuniqueserialnumber")]
        public IActionResult GetUniqueSerialNumber([FromBody] List<int> existingUniqueIdList, string projectId, string CalculationId,
        CalculatorType calculator, int uniqueIdCount)
        {
            try
            {
                // The service takes the calculator first and the id list fourth, which differs
                // from this action's parameter order, so argument positions must be kept in step
                // when either signature changes. The existing ids come from the JSON body and the
                // other values from the query string.
                var json = commonService.GetUniqueSerialNumberList(calculator, projectId, CalculationId, existingUniqueIdList, uniqueIdCount);
                return Ok(json);

            }
            catch (Exception ex)
            {

                // Only the stack trace is logged here, not the exception message.
                CommonLogger.Fatal($"Exception while fetching the serial number - "+ ex.StackTrace);

                return StatusCode(500);
            }
        }
        [HttpGet("validateCalculationName")]
        public IActionResult ValidateCalculationName(string projectId,CalculatorType calculator, string name)
        {
            try
            {
                // The service's answer is returned with 200 whatever its content, and only an
                // exception changes the status.
                var json = commonService.ValidateCalculationNameInProject(projectId, calculator, name);
                return Ok(json);

            }
            catch (Exception ex)
            {

                CommonLogger.Fatal($"Exception while fetching the serial number - " + ex.StackTrace);

                return StatusCode(500);
            }
        }
        [HttpGet("getdesigntoolsdashboarddata")]
        public IActionResult GetDesignToolsDashboardData(string projectId)
        {
            try
            {
                // Dashboard and project data each have a design-tools action and an
                // estimation-tools action, which differ only in the service method they call.
                var json = commonService.GetDesignToolsDashboardData(projectId);
                return Ok(json);
            }
            catch (Exception ex)
            {

                CommonLogger.Fatal($"Exception while fetching the design tool view data - " + ex.StackTrace);

                return StatusCode(500);
            }
        }
        [HttpGet("getestimationtoolsdashboarddata")]
        public IActionResult GetEstimationToolsDashboardData(string projectId)
        {
            try
            {
                var json = commonService.GetEstimationToolsDashboardData(projectId);
                return Ok(json);
            }
            catch (Exception ex)
            {

                CommonLogger.Fatal($"Exception while fetching the estimation tool view data- " + ex.StackTrace);

                return StatusCode(500);
            }
        }
        [HttpGet("getdesigntoolsprojectdata")]
        public IActionResult GetDesignToolsProjectData(string projectId)
        {
            try
            {
                var json = commonService.GetCompleteDesignToolDataForProject(projectId);
                return Ok(json);
            }
            catch (Exception ex)
            {

                CommonLogger.Fatal($"Exception while fetching the design tool project data - " + ex.StackTrace);

                return StatusCode(500);
            }
        }
        [HttpGet("getestimationtoolsprojectdata")]
        public IActionResult GetEstimationToolsProjectData(string projectId)
        {
            try
            {
                var json = commonService.GetCompleteEstimationToolDataForProject(projectId);
                return Ok(json);
            }
            catch (Exception ex)
            {

                CommonLogger.Fatal($"Exception while fetching the estimation tool project data - " + ex.StackTrace);

                return StatusCode(500);
            }
        }
        [HttpGet("getcalculationId")]
        public IActionResult GetCalculationId(string projectId, int brandId, CalculatorType calculatorType)
        {
            try
            {
                // brandId binds as an int, so a non-numeric query value leaves it at 0 and the
                // action still runs.
                var json = commonService.GetCalculationId(projectId, brandId,calculatorType);
                return Ok(json);

            }
            catch (Exception ex)
            {

                CommonLogger.Fatal($"Exception while fetching the calculation Id - " + ex.StackTrace);

                return StatusCode(500);
            }
        }

        [HttpDelete("deletecalculation")]
        public IActionResult DeleteCalculation(string calculationId)
        {
            try
            {
                // Returns an empty 200 once the service call ends without throwing, while a
                // failure gives 500 with no detail.
                commonService.DeleteCalculation(calculationId);
                return Ok();

            }
            catch (Exception ex)
            {

                CommonLogger.Fatal($"Exception while deleting the calculation  - " + ex.StackTrace);

                return StatusCode(500);
            }
        }

        [HttpDelete("deleteproject")]
        public IActionResult DeleteProject(string projectId)
        {
            try
            {
                // Same handling as DeleteCalculation, applied to a whole project by its id.
                commonService.DeleteProject(projectId);
                return Ok();

            }
            catch (Exception ex)
            {

                CommonLogger.Fatal($"Exception while deleting the project - " + ex.StackTrace);

                return StatusCode(500);
            }
        }
    }
}
