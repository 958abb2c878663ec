using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.Configurator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.ConfigCalculator;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels;
using System.IO;
using Honeywell.DRABEBEX.SystemBuilder.DesignTools.BusinessEntities.Entities.ConfigCalculator;

namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.WebAPI.Controllers.ConfiguratorCalc
{
    /// <summary>
    /// Contains Configurator Calculator APIs 
    /// </summary>
    [Route("api/v{version:apiVersion}/configcalculation")]
    public class ConfigCalcController : AbstractController
    {
        /// <summary>
        /// Assigned once by the constructor; every action delegates its work to this service and
        /// only maps the result or exception to an HTTP status.
        /// </summary>
        private readonly IConfigCalculatorService configCalculatorService;

        /// <summary>
        /// Intializes a new object of type ConfigCalcController
        /// </summary>
        /// <param name="logger"> Object of type ILogger  passed to the base controller.</param>
        /// <param name="configCalculatorService">Object of type IConfigCalculatorService passed from Dependency injection.</param>

        public ConfigCalcController(ILogger logger, IConfigCalculatorService configCalculatorService) : base(logger)
        {
            // Set before the first log call so the creation message below carries this
            // controller's name.
            EntityName = nameof(ConfigCalcController);
            this.configCalculatorService = configCalculatorService;
            CommonLogger.Debug(EntityName + " is created");
        }

        /// <summary>
        /// Gets a list of configurator panel options 
        /// </summary>
        /// <returns>ActionResult</returns>
        [HttpGet("paneloptions")]
        public IActionResult GetPanelOptions(int brandId)
        {
            try
            {
                List<PanelOptionsViewModel> panelOptions = configCalculatorService.GetPanelOptions(brandId);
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
        /// Save Config Calculator Config 
        /// </summary>
        /// <param name="config"> Configurator config to be stored in database.</param>
        /// <returns>ActionResult the Calculator Config Config Id stored in database.</returns>
        [HttpPost("importconfiguratorinputconfig")]
        public IActionResult ImportConfiguratorInputConfig([FromBody] ConfiguratorDBConfig config)
        {
            // Checked before the try block, so a body that fails binding or validation gets 400
            // with the ModelState errors and never reaches the service.
            if (!ModelState.IsValid)
            {
                CommonLogger.Error($"Received invalid config data: {config}");
                return BadRequest(ModelState);
            }

            try
            {
                // The service result is returned to the caller as an unchanged string.
                string calculationConfig = configCalculatorService.ImportConfiguratorInputConfig(config);

                return Ok(calculationConfig);
            }
            
            catch (ArgumentException argExcep)
            {
                CommonLogger.Error("Error occured while saving the data: " + argExcep.StackTrace);
                return BadRequest(argExcep.Message);
            }
            catch (InvalidDataException invalidDataExcep)
            {
                CommonLogger.Fatal("Exception Occured while exporting the project - " + invalidDataExcep.StackTrace);
                return StatusCode(400);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal("Exception Occured While performing Calculation - " + ex.StackTrace);
                return StatusCode(500);
            }
        }

        /// <summary>
        /// Save Config Calculator Config 
        /// </summary>
        /// <param name="config"> DB Configurator config to be stored in database.</param>
        /// <returns>ActionResult the Saved Calculator Config Run Calculator Id.</returns>
        [HttpPost("saveconfiguratorinputconfig")]
        public IActionResult SaveConfiguratorInputConfig([FromBody] ExportImportProjectInfo<List<ConfiguratorInputConfig>> config)
        {
            // Same validation gate as the import action: an invalid payload is answered with 400
            // and the ModelState errors before any save happens.
            if (!ModelState.IsValid)
            {
                CommonLogger.Error($"Received invalid config data: {config}");
                return BadRequest(ModelState);
            }

            try
            {
                // The id string produced by the service is returned unchanged in the 200 body.
                string calculationConfig = configCalculatorService.SaveConfiguratorInputConfig(config);

                return Ok(calculationConfig);
            }
            catch (ArgumentException argExcep)
            {
                CommonLogger.Error("Error occured while saving the data: " + argExcep.StackTrace);
                return BadRequest(argExcep.Message);
            }
            catch (InvalidDataException invalidDataExcep)
            {
                CommonLogger.Fatal("Exception Occured while exporting the project - " + invalidDataExcep.StackTrace);
                return StatusCode(400);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal("Exception Occured While performing Calculation - " + ex.StackTrace);
                return StatusCode(500);
            }
        }

        /// <summary>
        /// Calcuated Input Config saved untill now for specific project
        /// </summary>
        /// <returns>List of Run Configurator Id and Calculator value </returns>
        [HttpGet("getsavedcalculations")]
        public IActionResult GetProjectLists(string projectId)
        {
            try
            {
                // projectId is passed through unchecked, so a missing query value arrives as null
                // and the service decides what that returns.
                List<CalculationViewModel> calculations = configCalculatorService.GetConfiguratorCalculationList(projectId);

                return Ok(calculations);
            }
            catch (Exception ex)
            {
                CommonLogger.Error("Received invalid config data: " + ex.StackTrace);
                return StatusCode(500);
            }
        }

        /// <summary>
        /// Calcuates the Configurator Config Calculation based on the inputs
        /// </summary>
        /// <param name="config">config It accepts configurator calculator input configuration</param>
        /// <returns>The Calculated Value based on the Key passed </returns>
        [HttpPost("calculate")]
        public IActionResult CalculateConfiguratorPartDetails([FromBody] List<ConfiguratorCalculationConfig> config)
        {
            // For a list body, binding fails as a whole, so one invalid entry rejects the full
            // request with 400.
            if (!ModelState.IsValid)
            {
                CommonLogger.Error($"Received invalid config data: {config}");
                return BadRequest(ModelState);
            }

            try
            {
                // Results come back as a list and are returned without any reordering or
                // filtering.
                List<ConfiguratorCalculationResult> calculationResult = configCalculatorService.ExecuteCalculations(config);

                return Ok(calculationResult);
            }
            catch (ArgumentException argExcep)
            {
                CommonLogger.Error("Exception in calculate: " + argExcep.StackTrace);
                return BadRequest(argExcep.Message);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal("Exception Occured While performing Calculation - " + ex.StackTrace);
                return StatusCode(500);
            }
        }

        /// <summary>       
        /// Gets the list of Configurator Input Questions for the selected  brandId and panel.
        /// </summary>
        /// <param name="brandId">BrandId is the foreign key for the Panel type.</param>
        /// <param name="panel">Panel is the name of the Fire panel.</param>
        /// <returns>It returns List of Configurator input questions.</returns>
        [HttpGet("getinputquestions")]
        public IActionResult GetInputQuestions(int brandId, string panel)
        {
            try
            {
                // panel is optional in the query string, so it reaches the service as null when
                // omitted; brandId becomes 0 when absent.
                List<InputQuestion> inputQuestions = configCalculatorService.GetInputQuestions(brandId, panel);
                return Ok(inputQuestions);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal($"Exception while retrieving available panels, panelOptions: {ex}");
                return StatusCode(500);
            }
        }

        /// <summary>       
        /// Gets the Config Calculator Config Object to Import.
        /// </summary>
        /// <param name="calculationId">calculationId is the Id for getting the Config Calculator to Import.</param>
        /// <returns>It returns Configurator Config Object to Import.</returns>
        [HttpGet("getconfiguratorinputconfig")]
        public IActionResult GetConfiguratorInputConfig(string calculationId)
        {
            // Import lookups use the same status mapping as the save actions: 400 with a message
            // for ArgumentException, a bare 400 for InvalidDataException, and 500 otherwise.
            try
            {
                ExportImportProjectInfo<List<ConfiguratorInputConfig>> calcconfig = configCalculatorService.GetConfiguratorInputConfig(calculationId);
                return Ok(calcconfig);
            }
            catch (ArgumentException argExcep)
            {
                CommonLogger.Error("Exception while creating calculation report: " + argExcep.StackTrace);
                return BadRequest(argExcep.Message);
            }
            catch (InvalidDataException invalidDataExcep)
            {
                CommonLogger.Fatal("Exception Occured while importing the project - " + invalidDataExcep.StackTrace);
                return StatusCode(400);
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal("Exception Occured While Importing from XML - " + ex.StackTrace);
                return StatusCode(500);
            }
        }

        /// <summary>       
        /// Deletes the particular Config Calculator calculation.
        /// </summary>
        /// <param name="calculationId">calculationId is the Id of the Config Calculator calculation to delete.</param>
        /// <param name="serialNo">serialNo is the serial number of the calculation to delete.</param>
        /// <returns>Returns Ok or an error status.</returns>
        [HttpDelete("deletecalculation")]
        public IActionResult DeleteCalculation(string calculationId, string serialNo)
        {
            try
            {
                // The service call returns nothing here, so 200 only means no exception was
                // thrown, not that a matching record existed.
                configCalculatorService.DeleteCalculation(calculationId, serialNo);
                return Ok();
            }
            catch (Exception ex)
            {
                CommonLogger.Fatal("Exception while fetching the calculation Id - " + ex.StackTrace);
                return StatusCode(500);
            }
        }
    }
}
