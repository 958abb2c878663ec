/*
 * Exposes the VAD selection calculator over HTTP on a versioned route, with one action that runs a
 * calculation and others that list, save, import, fetch and delete saved calculation
 * configurations. Each action passes its bound input straight to the injected
 * IVADSelectionCalculatorService and returns the service result as a 200 body. Apart from that
 * service and the logger, the controller keeps no state between requests. The three body-bound
 * actions check ModelState first and reject invalid input with 400. Exceptions become status
 * codes: where it is caught, ArgumentException gives 400 with its message, and any other exception
 * is logged as fatal and returned as a bare 500.
 */
namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.WebAPI.Controllers.VADSelectionCalc
{
    using System;
    using System.Collections.Generic;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.VADSelectionCalculator;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.VADSelectionCalculator;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
    using Microsoft.AspNetCore.Mvc;

    /// <summary>
    /// Controller class enables VAD Selection Calculation Api
    /// </summary>
    [Route("api/v{version:apiVersion}/vadselection")]
    public class VADSelectionController : AbstractController
    {
        /// <summary>
        /// Holds the same logger that is passed to the base constructor; the actions below log
        /// through CommonLogger instead.
        /// </summary>
        public ILogger _logger { get; set; }

        /// <summary>
        /// Every action delegates to this service. It is public and settable, so whatever is
        /// assigned after construction is what later calls use.
        /// </summary>
        public IVADSelectionCalculatorService _VADSelectionService { get; set; }

        /// <summary>
        /// constructor VAD selection controller
        /// </summary>
        /// <param name="logger">ILogger object</param>
        /// <param name="VADselectionService">VAD selection calculator service</param>
        public VADSelectionController(ILogger logger, IVADSelectionCalculatorService VADselectionService)
        : base(logger)
        {
            _VADSelectionService = VADselectionService;
            _logger = logger;
        }

        /// <summary>
        /// Calculate the VAD selection
        /// </summary>
        /// <param name="vADSelectionInputConfig">Obj of VADSelectionInputConfig</param>
        /// <returns>IActionResult</returns>
        [HttpPost("calculate")]
        public IActionResult Calculate([FromBody] VADSelectionInputConfig vADSelectionInputConfig)
        {
            var sourceMethodName = "Calculate";

            // Binding and validation of the [FromBody] config have already run by this point. If
            // they failed, the service is never called and the client gets 400 with the ModelState
            // errors.
            if (!ModelState.IsValid)
            {
                this.CommonLogger.Error($"Received invalid config data: {vADSelectionInputConfig}", sourceMethodName);
                return this.BadRequest(this.ModelState);
            }

            try
            {
                // The service performs the whole calculation, and its result is returned unchanged
                // as the 200 body.
                var voltageSelectionResultVM = this._VADSelectionService.ExecuteCalculations(vADSelectionInputConfig);
                return this.Ok(voltageSelectionResultVM);
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged here, not the exception message, and the client
                // receives 500 with no body.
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
        public IActionResult GetVADSelectionList(string projectId)
        {
            var sourceMethodName = "GetVADSelectionList";

            try
            {
                // projectId comes from the query string and is passed on without checks; a missing
                // value arrives as null and is left to the service.
                var getResult = this._VADSelectionService.GetVADSelectionList(projectId);
                return this.Ok(getResult);
            }
            catch (Exception ex)
            {
                this.CommonLogger.Fatal("Exception Occured while fetching the project data - " + ex.StackTrace, sourceMethodName);
                return this.StatusCode(500);
            }
        }

        /// <summary>
        /// Save the calculation configuration
        /// </summary>
        /// <param name="config">basic configuration details</param>
        /// <returns>IActionResult</returns>
        [HttpPost("savecalculationconfig")]
        public IActionResult SaveCalculationConfig([FromBody] ExportImportProjectInfo<VADSelectionInputConfig> config)
        {
            var sourceMethodName = "SaveCalculationConfig";

            if (!ModelState.IsValid)
            {
                this.CommonLogger.Error($"Received invalid config data: {config}", sourceMethodName);
                return this.BadRequest(this.ModelState);
            }

            try
            {
                // An ArgumentException from the service counts as a client error. Its catch clause
                // must stay ahead of the general Exception clause, because C# rejects a catch for
                // a derived type placed after its base type.
                var response = this._VADSelectionService.SaveVADSelectionInputConfig(config);
                return this.Ok(response);
            }
            catch (ArgumentException ex)
            {
                this.CommonLogger.Error("Exception Occured While exporting to XML : " + ex.StackTrace, sourceMethodName);
                // The exception message itself becomes the 400 body, so the service's argument
                // checks decide what the client reads.
                return this.BadRequest(ex.Message);
            }
            catch (Exception ex)
            {
                this.CommonLogger.Fatal("Exception Occured While exporting to XML - " + ex.StackTrace, sourceMethodName);
                return this.StatusCode(500);
            }


        }
        /// <summary>
        /// Post Import Calculation Result
        /// </summary>
        /// <param name="config">Basic Configuration Details </param>
        /// <returns> Action Result</returns>
        [HttpPost("importcalculationconfig")]
        [Consumes("text/xml")]
        public IActionResult ImportCalculationConfig([FromBody] VADSelectionDBConfig config)
        {
            // Because of [Consumes("text/xml")], only requests whose Content-Type is text/xml are
            // matched to this action. The XML body is bound to VADSelectionDBConfig before the
            // ModelState check below.
            var sourceMethodName = "ImportCalculationConfig";

            if (!ModelState.IsValid)
            {
                this.CommonLogger.Error($"Received invalid config data: {config}", sourceMethodName);
                return this.BadRequest(this.ModelState);
            }

            try
            {
                // The service's response is returned as the 200 body. Failures split into 400 and
                // 500 the same way as in SaveCalculationConfig.
                var response = this._VADSelectionService.ImportCalculationConfig(config);
                return Ok(response);
            }
            catch (ArgumentException ex)
            {
                this.CommonLogger.Error("Exception Occured While exporting to XML : " + ex.StackTrace, sourceMethodName);
                return this.BadRequest(ex.Message);
            }
            catch (Exception ex)
            {
                this.CommonLogger.Fatal("Exception Occured While exporting to XML - " + ex.StackTrace, sourceMethodName);
                return this.StatusCode(500);
            }
        }

        /// <summary>
        /// Get Configuration based on Calculation id
        /// </summary>
        /// <param name="calculationId">Calculation id</param>
        /// <param name="serialNo">serial number</param>
        /// <returns>Returns the calculation Config</returns>
        [HttpGet("getcalculationconfig")]
        public IActionResult GetCalculationConfig(string calculationId, string serialNo)
        {
            var sourceMethodName = "GetCalculationConfig";

            try
            {
                // Both identifiers come from the query string. An ArgumentException from the
                // service turns into 400 with its message, and any other failure into 500.
                var getConfig = this._VADSelectionService.ExtractVADSelectionConfig(calculationId, serialNo);
                return this.Ok(getConfig);
            }
            catch (ArgumentException ex)
            {
                this.CommonLogger.Error("Argument Exception : " + ex.StackTrace, sourceMethodName);
                return this.BadRequest(ex.Message);
            }
            catch (Exception ex)
            {
                this.CommonLogger.Fatal("Exception Occured While Importing from XML - " + ex.StackTrace, sourceMethodName);
                return this.StatusCode(500);
            }
        }

        /// <summary>
        /// Delete Calculation through the serial number
        /// </summary>
        /// <param name="calculationid"> calculation id </param>
        /// <param name="serialno"> serial number </param>
        /// <returns> Ok or server error</returns>
        [HttpDelete("deletecalculation")]
        public IActionResult DeleteVADSelectionConfig(string calculationid, string serialno)
        {
            try
            {
                // Deletion returns nothing, so success is an empty 200.
                this._VADSelectionService.DeleteVADSelectionConfig(calculationid, serialno);
                return this.Ok();
            }
            catch (Exception ex)
            {
                // The method name is passed as a literal because this action has no
                // sourceMethodName local.
                this.CommonLogger.Fatal($"Exception while deleting calculation through serial number - " + ex.StackTrace, "DeleteVADSelectionConfig");
                return this.StatusCode(500);
            }
        }
    }
}
