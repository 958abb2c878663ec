/*
 * Exposes the SBUS bandwidth calculator over HTTP. It lists panel options per brand and the
 * devices for a brand and panel variant. It calculates bandwidth for a whole configuration or a
 * single device, and saves, imports, lists, loads and deletes stored calculations. Each action
 * hands its input to ISBUSCalculatorService and returns the result as a 200 body; device lookup
 * and single-device bandwidth both need a brand id and a panel variant id. Where ModelState is
 * checked, invalid input gives a 400 with the errors. A caught ArgumentException becomes a 400
 * with its message, and any other exception a bare 500.
 */
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.SBUSCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.SBUSCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.CommonUtility;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.WebAPI.Controllers.SBUSBandwidthCalc
{
    /// <summary>
    /// Entry point for all SBUSBandwidthCalc related action
    /// </summary>
#pragma warning disable CS1591

    [Route("api/v{version:apiVersion}/sbusbandwidthcalculation")]
    public class SBUSBandwidthCalcController : AbstractController
    {
        #region Private Variable

        /// <summary>
        /// Holds its own reference to the injected logger, in addition to the one passed to the
        /// base class.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// The service that does every lookup, calculation and persistence step here. It is
        /// readonly and set once in the constructor.
        /// </summary>
        private readonly ISBUSCalculatorService _sbusCalculatorService;
        #endregion Private Variable

        #region Constructor

        /// <summary>
        /// The logger is both passed to the base constructor and stored in _logger. The calculator
        /// service is the only other dependency.
        /// </summary>
        public SBUSBandwidthCalcController(
            ILogger logger,
            ISBUSCalculatorService sbusCalculatorService) : base(logger)
        {
            _logger = logger;
            _sbusCalculatorService = sbusCalculatorService;
        }

        #endregion Constructor

        #region API Method

        /// <summary>
        /// get SBUSC panel options
        /// </summary>
        /// <returns>panel option list</returns>
        [HttpGet("paneloptions")]
        public IActionResult GetPanelOptions(Int32 brandId)
        {
            try
            {
                // If brandId is absent from the query it binds as 0 and is passed on unchanged.
                var panelOptions = this._sbusCalculatorService.GetPanelOptions(brandId);
                return Ok(panelOptions);
            }
            catch (Exception e)
            {
                // The exception itself is interpolated, so its ToString output (type, message and
                // stack trace) is logged. The other actions in this controller log only the stack
                // trace.
                CommonLogger.Fatal($"Exception while retrieving available panels, panelOptions: {e}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        /// <summary>
        /// Fetches calculation devices for the given panel variant
        /// </summary>
        [HttpGet("getdevices")]
        public IActionResult GetPanelDevices(Int32 brandId, Int32 panelVariantId)
        {
            try
            {
                // Both ids bind as Int32 and become 0 when absent. The service resolves the device
                // details for that brand and panel variant pair.
                var devices = this._sbusCalculatorService.GetPanelDeviceDetails(brandId, panelVariantId);
                return Ok(devices);
            }
            catch (Exception e)
            {
                CommonLogger.Fatal($"Exception while retrieving device: {e.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        /// <summary>
        /// Executes the Calculation
        /// </summary>
        [HttpPost("calculate")]
        public IActionResult Calculate([FromBody] SbusCalculatorInputConfig config)
        {
            // ModelState covers binding and validation of the posted SbusCalculatorInputConfig. On
            // failure the errors are returned in the 400 body and no calculation runs.
            if (!ModelState.IsValid)
            {
                CommonLogger.Error($"Received invalid config data: {config}");
                return BadRequest(ModelState);
            }

            try
            {
                // The service returns a list of SbusResultViewModel for the whole configuration,
                // which is serialized as the 200 body.
                List<SbusResultViewModel> result = _sbusCalculatorService.ExecuteCalculations(config);
                return Ok(result);
            }
            catch (ArgumentException ex)
            {
                CommonLogger.Error($"Exception in calculate: {ex.StackTrace}");
                return BadRequest(ex.Message);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal($"Exception Occured While performing Calculation - {ex.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        /// <summary>
        /// To calculate bandwidth for a device
        /// </summary>
        [HttpGet("calculatebandwidth")]
        public IActionResult CalculateDeviceBandwidth(int brandId,int panelVariantId,DeviceInputConfig deviceInputConfig)
        {
            // For this GET action ModelState covers the two integer ids and the bound
            // DeviceInputConfig together. Any value that fails conversion or validation yields a
            // 400 with the errors before the service runs.
            if (!ModelState.IsValid)
            {
                CommonLogger.Error($"Received invalid config data: {deviceInputConfig}");
                return BadRequest(ModelState);
            }

            try
            {
                // The service returns the bandwidth for one device as a string, which is sent back
                // as is.
                string result = _sbusCalculatorService.CalculateBandwidthPercentage(brandId, panelVariantId, deviceInputConfig);
                return Ok(result);
            }
            catch (ArgumentException ex)
            {
                CommonLogger.Error($"Exception in calculate: {ex.StackTrace}");
                return BadRequest(ex.Message);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal($"Exception Occured While performing Calculation - {ex.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        /// <summary>
        ///get sbus calculator saved configuration list
        /// </summary>
        /// <returns>sbus calculation list</returns>
        [HttpGet("getsavedcalculationslist")]
        public IActionResult GetSBUSCalculations(string projectId)
        {
            try
            {
                // projectId is forwarded unchecked, and it is null if omitted. All failures become
                // a 500 because this action has no ArgumentException handler.
                var calculationList = _sbusCalculatorService.GetSbusCalculationList(projectId);
                return Ok(calculationList);
            }
            catch (Exception exception)
            {
                CommonLogger.Fatal($"Exception Occured while fetching the project data - {exception.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        /// <summary>
        /// Saves sbus calculator data as xml
        /// </summary>
        [HttpPost("savecalculationconfig")]
        public IActionResult SaveCalculationConfig([FromBody] ExportImportProjectInfo<SbusCalculatorInputConfig> config)
        {
            // An invalid binding of the wrapped configuration stops the action with a 400 carrying
            // the validation errors.
            if (!ModelState.IsValid)
            {
                CommonLogger.Error($"Received invalid config data: {config}");
                return BadRequest(ModelState);
            }

            try
            {
                // The wrapper carries one SbusCalculatorInputConfig. The service's string result
                // is returned unchanged as the 200 body.
                string result = _sbusCalculatorService.SaveSbusCalculationConfig(config);
                return Ok(result);   
            }
            catch (ArgumentException ex)
            {
                CommonLogger.Error($"Exception Occured While exporting to XML : {ex.StackTrace}");
                return BadRequest(ex.Message);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal($"Exception Occured While exporting to XML - {ex.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        /// <summary>
        /// Imports the sbus config
        /// </summary>
        [HttpPost("importcalculationconfig")]
        [Consumes("text/xml")]
        public IActionResult ImportCalculationConfig([FromBody] SbusCalculatorDbConfig config)
        {
            // Because of the Consumes attribute, only requests whose Content-Type is text/xml
            // select this action, so the body must be XML that binds to SbusCalculatorDbConfig.
            // The service's result is returned as the 200 body.
            try
            {
                var calculationConfig = _sbusCalculatorService.ImportCalculationConfig(config);
                return Ok(calculationConfig);
            }
            catch (ArgumentException ex)
            {
                // An ArgumentException from the import becomes a 400 carrying the exception
                // message.
                CommonLogger.Error($"Exception Occured While exporting to XML : {ex.StackTrace}");
                return BadRequest(ex.Message);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal($"Exception Occured While exporting to XML - {ex.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        /// <summary>
        /// Gets saved cacluation for given CalculationId
        /// </summary>
        [HttpGet("getcalculationconfig")]
        public IActionResult GetCalculationConfig(string calculationId, string serialNo)
        {
            try
            {
                // Loads one stored calculation by calculation id and serial number. Both are
                // strings from the query and reach the service unchanged, or as null if omitted.
                var calculationConfig = _sbusCalculatorService.ExtractSbusCalculationConfig(calculationId,serialNo);
                return Ok(calculationConfig);
            }
            catch(ArgumentException ex)
            {
                CommonLogger.Error($"Argument Exception : {ex.StackTrace}");
                return BadRequest(ex.Message);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal($"Exception Occured While Importing from XML - {ex.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }

        /// <summary>
        /// Delete Sbus Calculation configuration data through serial number in the table
        /// </summary>
        [HttpDelete("deletecalculation")]
        public IActionResult DeleteCalculationSbusCalculator(string calculationid, string serialno)
        {
            try
            {
                // The call's result, if any, is not used. Success is an empty 200, and any
                // exception, argument errors included, becomes a 500.
                this._sbusCalculatorService.DeleteSbusCalculationConfig(calculationid, serialno);
                return Ok();
            }
            catch (Exception e)
            {
                CommonLogger.Fatal($"Exception while deleting calculation through serial number - {e.StackTrace}");
                return StatusCode(StatusCodes.Status500InternalServerError);
            }
        }
        #endregion API Method
    }

#pragma warning restore CS1591
}
