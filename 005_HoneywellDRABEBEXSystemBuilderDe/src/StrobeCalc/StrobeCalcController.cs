namespace Honeywell.DRABEBEX.SystemBuilder.DesignTools.WebAPI.Controllers.StrobeCalc
{
    using System;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.Services.Interfaces;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Core.ViewModels.Strobe;
    using Honeywell.DRABEBEX.SystemBuilder.DesignTools.Logging;
    using Microsoft.AspNetCore.Mvc;

    /// <summary>
    /// Class defines Strobe Calculation controller class.
    /// </summary>
    [Route("api/v{version:apiVersion}/strobecalculator")]
    public class StrobeCalcController : AbstractController
    {
        // initializing SrobeCalculationService
        private IStrobeCalculationService strobeCalculationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="StrobeCalcController" /> class.
        /// </summary>
        /// <param name="logger">ILogger object</param>
        /// <param name="strobeCalculationService">StrobeCalculationService object</param>
        public StrobeCalcController(ILogger logger, IStrobeCalculationService strobeCalculationService)
        : base(logger)
        {
            // EntityName is set before the debug line so that the creation message names this
            // controller.
            this.EntityName = "StrobeCalcController";
            this.strobeCalculationService = strobeCalculationService;
            this.CommonLogger.Debug(this.EntityName + " is created");
        }

        /// <summary>
        /// calculate Strobe values
        /// </summary>
        /// <param name="input">StrobeCalculatorInput object</param>
        /// <returns>calculation values of Strobe</returns>
        [HttpPost("calculate")]
        public IActionResult Calculate([FromBody]StrobeCalculatorInput input)
        {
            // There is no ModelState check, so a null or malformed body goes straight to the
            // service, and any exception it throws becomes 500.
            try
            {
                var result = this.strobeCalculationService.Calculate(input);
                return this.Ok(result);
            }
            catch (Exception ex)
            {
                // Both the message and the stack trace are logged, but the caller only gets a bare
                // 500.
                this.CommonLogger.Error("Error occured while calculating strobe -- Exception:" + ex.Message + "  StackTrace:" + ex.StackTrace);
                return this.StatusCode(500);
            }
        }
    }
}
